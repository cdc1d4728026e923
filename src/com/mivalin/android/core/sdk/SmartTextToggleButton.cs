/*
 * Two-option toggle built as a horizontal RadioGroup that holds two equally weighted RadioButtons,
 * buttonOff first and buttonOn second; the checked button is the toggle's value. Style values live
 * in backing fields, and each setter stores its value and then rebuilds only the part it affects:
 * the group's rounded border, the checked button's background, the text color list, or the shared
 * text size. The text is fitted after layout: while the width is still 0, the view registers
 * itself as a global layout listener and retries from OnGlobalLayout. Both Context constructors
 * call initToggle before any setter, so the buttons already exist when the styles are applied.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Math = System.Math;
using Shared;
using LinearLayout = Android.Widget.LinearLayout;
using System.Collections.Generic;

namespace com.mivalin.android.core.sdk
{
    public class SmartTextToggleButton : RadioGroup, ViewTreeObserver.IOnGlobalLayoutListener
    {
        public string TextOn
        {
            get { return _textOn; }
            set
            {
                _textOn = value;
                // Before the buttons exist, the text is only stored; no text is applied or fitted.
                if (buttonOn == null)
                {
                    return;
                }
                buttonOn.Text = value;
                setAutoTextSize();
            }
        }
        public string TextOff
        {
            get { return _textOff; }
            set
            {
                _textOff = value;
                if (buttonOff == null)
                {
                    return;
                }
                buttonOff.Text = value;
                setAutoTextSize();
            }
        }
        public Color ToggleTextColor
        {
            get { return _toggleTextColor; }
            set { _toggleTextColor = value; setTextColor(); }
        }
        public Color ToggleCheckedTextColor
        {
            get { return _toggleCheckedTextColor; }
            set { _toggleCheckedTextColor = value; setTextColor(); }
        }
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; setBackground(); }
        }
        public Color ToggleCheckedBackgroundColor
        {
            get { return _toggleCheckedBackgroundColor; }
            // Only the buttons' checked background uses this color, so the group background is not
            // rebuilt.
            set { _toggleCheckedBackgroundColor = value; refreshButtonsBackground(); }
        }
        public Color ToggleBorderColor
        {
            get { return _toggleBorderColor; }
            set { _toggleBorderColor = value; setBackground(); refreshButtonsBackground(); }
        }
        public float ToggleBorderWidth
        {
            get { return _toggleBorderWidth; }
            set
            {
                _toggleBorderWidth = value;
                // The margins inset the buttons by the border width so the group's stroke stays
                // visible; buttonOff gets the start margin and buttonOn the end margin, and
                // neither gets a margin on the middle edge they share. For a width of 2, each
                // button gets 2 on top and bottom and 2 on its outer side.
                if (buttonOn == null || buttonOff == null)
                {
                    return;
                }
                RadioGroup.LayoutParams layoutParams = buttonOff.LayoutParameters as RadioGroup.LayoutParams;
                // The cast drops the fraction, so a 2.7 px width from GetDimension becomes a 2 px
                // margin.
                layoutParams.TopMargin = (int)value;
                layoutParams.BottomMargin = (int)value;
                layoutParams.MarginStart = (int)value;
                layoutParams.MarginEnd = 0;
                buttonOff.LayoutParameters = layoutParams;
                layoutParams = buttonOn.LayoutParameters as RadioGroup.LayoutParams;
                layoutParams.TopMargin = (int)value;
                layoutParams.BottomMargin = (int)value;
                layoutParams.MarginStart = 0;
                layoutParams.MarginEnd = (int)value;
                buttonOn.LayoutParameters = layoutParams;
            }
        }
        public float ToggleRadius
        {
            get { return _toggleRadius; }
            set { _toggleRadius = value; setBackground(); refreshButtonsBackground(); }
        }
        public float TextSize
        {
            get { return _textSize; }
            set { _textSize = value; setAutoTextSize(); }
        }
        public bool Checked
        {
            // True only when buttonOn is the checked id; it is false when buttonOff is checked or
            // nothing is checked.
            get { return CheckedRadioButtonId == buttonOn.Id; }
            set
            {
                if (buttonOn == null || buttonOff == null)
                {
                    return;
                }
                // Clearing first and then checking one id leaves exactly one button checked after
                // the setter runs.
                ClearCheck();
                Check(value ? buttonOn.Id : buttonOff.Id);
            }
        }
        public override bool Enabled 
        {
            get { return base.Enabled; }
            // The child RadioButtons take touches themselves, so the state is passed down to both
            // of them as well as set on the group.
            set 
            {
                base.Enabled = value;
                buttonOn.Enabled = value;
                buttonOff.Enabled = value;
            }
        }

        public override bool Clickable
        {
            get { return base.Clickable; }
            set
            {
                base.Clickable = value;
                buttonOn.Clickable = value;
                buttonOff.Clickable = value;
            }
        }

        private string _textOn;
        private string _textOff;
        private Color _toggleTextColor;
        private Color _toggleCheckedTextColor;
        private Color _backgroundColor;
        private Color _toggleCheckedBackgroundColor;
        private Color _toggleBorderColor;
        private float _toggleBorderWidth;
        private float _toggleRadius;
        private float _textSize;

        private RadioButton buttonOn, buttonOff;


        /// <summary>
        /// Runtime wrapper constructor: it does not create the buttons, so buttonOn and buttonOff
        /// stay null.
        /// </summary>
        protected SmartTextToggleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SmartTextToggleButton(Context context) : base(context)
        {
            initToggle();
            ToggleTextColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleTextColor));
            ToggleCheckedTextColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleCheckedTextColor));
            BackgroundColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleBackgroundColor));
            ToggleCheckedBackgroundColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleCheckedBackgroundColor));
            ToggleBorderColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleBorderColor));
            ToggleBorderWidth = Context.Resources.GetDimensionPixelSize(Resource.Dimension.textToggleBorderWidth);
            // ToggleRadius is set after ToggleBorderWidth, so its setBackground and
            // refreshButtonsBackground calls rebuild both backgrounds with the final border width;
            // the earlier ToggleBorderColor call had used a width of 0.
            ToggleRadius = Context.Resources.GetDimensionPixelSize(Resource.Dimension.textToggleRadius);
            TextSize = Context.Resources.GetDimensionPixelSize(Resource.Dimension.toggleTextSize);

            // The group does not save or restore its own state, so the checked value comes from
            // code each time the view is created.
            this.SaveEnabled = false;
        }

        public SmartTextToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initToggle();
            // Each attribute that is absent falls back to the matching color or dimension
            // resource, the same defaults the Context-only constructor uses.
            TypedArray ta = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartTextToggleButton, 0, 0);
            try
            {
                TextOn = ta.GetString(Resource.Styleable.SmartTextToggleButton_textOn);
                TextOff = ta.GetString(Resource.Styleable.SmartTextToggleButton_textOff);

                ToggleTextColor =
                    ta.GetColor(Resource.Styleable.SmartTextToggleButton_textColor,
                        Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleTextColor));
                ToggleCheckedTextColor =
                    ta.GetColor(Resource.Styleable.SmartTextToggleButton_textColorChecked,
                        Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleCheckedTextColor));
                BackgroundColor =
                    ta.GetColor(Resource.Styleable.SmartTextToggleButton_backgroundColor,
                        Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleBackgroundColor));
                ToggleCheckedBackgroundColor =
                    ta.GetColor(Resource.Styleable.SmartTextToggleButton_toggleCheckedBackgroundColor,
                        Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleCheckedBackgroundColor));
                ToggleBorderColor =
                    ta.GetColor(Resource.Styleable.SmartTextToggleButton_borderColor,
                        Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.toggleBorderColor));
                ToggleBorderWidth =
                    ta.GetDimension(Resource.Styleable.SmartTextToggleButton_borderWidth,
                        Context.Resources.GetDimensionPixelSize(Resource.Dimension.textToggleBorderWidth));
                ToggleRadius =
                    ta.GetDimension(Resource.Styleable.SmartTextToggleButton_radius,
                        Context.Resources.GetDimensionPixelSize(Resource.Dimension.textToggleRadius));
                // The size is cut to whole pixels before it is stored, and as in the other
                // constructor it is set last, after both texts are known.
                TextSize =
                    (int)ta.GetDimension(Resource.Styleable.SmartTextToggleButton_textSize,
                        Context.Resources.GetDimensionPixelSize(Resource.Dimension.toggleTextSize));
            }
            catch { }
            // If reading any attribute throws, the remaining assignments are skipped and the
            // exception is swallowed, but Recycle still runs.
            ta.Recycle();

            this.SaveEnabled = false;
        }

        void initToggle()
        {
            this.Orientation = Android.Widget.Orientation.Horizontal;
            buttonOn = createRadioButton();
            buttonOn.Id = Resource.Id.buttonOn;
            buttonOff = createRadioButton();
            buttonOff.Id = Resource.Id.buttonOff;

            FontsManager.Instance.overrideFonts(new List<View> { buttonOn, buttonOff }, false);

            // buttonOff is added first, so it sits on the start side and buttonOn on the end side.
            AddView(buttonOff);
            AddView(buttonOn);
        }

        void refreshButtonsBackground()
        {
            if (buttonOn != null)
            {
                buttonOn.Background = createToggleBackground();
            }
            if (buttonOff != null)
            {
                buttonOff.Background = createToggleBackground();
            }
        }

        void setBackground()
        {
            // The group's own background is a rounded rectangle whose stroke is the border; the
            // radius and stroke width are cut to whole pixels.
            Background = createGradientDrawable(_backgroundColor, (int)_toggleRadius, (int)_toggleBorderWidth,
                _toggleBorderColor);
        }

        void setAutoTextSize()
        {
            if (buttonOn == null || buttonOff == null)
            {
                return;
            }

            // _textSize only gates the fitting here, since each button is fitted from its own
            // current TextSize; empty texts or a size of 0 leave the sizes untouched.
            if (!string.IsNullOrEmpty(buttonOn.Text) &&
                !string.IsNullOrEmpty(buttonOff.Text) &&
                TextSize > 0)
            {
                // The listener is removed before any new registration, so repeated calls never
                // leave more than one registration.
                ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

                // Before the first layout the width is 0, so fitting waits for OnGlobalLayout.
                if (Width == 0)
                {
                    ViewTreeObserver.AddOnGlobalLayoutListener(this);
                    return;
                }

                //Calculate the max width
                float viewWidth = (Width - (_toggleBorderWidth)) / 2;
                // Width 400, Height 100 and border 4 give each half (400 − 4) / 2 = 198 wide and
                // 100 − 8 = 92 high.
                float viewHeight = Height - (_toggleBorderWidth * 2);
                float timeOnTextSize = calculateTextSize(buttonOn, viewWidth, viewHeight);
                float timeOffTextSize = calculateTextSize(buttonOff, viewWidth, viewHeight);

                // Both labels take the smaller fitted size so the two halves show matching text.
                float textSize = Math.Min(timeOnTextSize, timeOffTextSize);
                buttonOn.TextSize = textSize;
                buttonOff.TextSize = textSize;
            }
        }

        /// <summary>
        /// Shrinks the size by 5% per step until the text's width and height both fall below the
        /// padded limits. It stops once the size drops under 30% of the starting size, so there are
        /// at most 24 steps, because 0.95^24 ≈ 0.29. Starting at 40, the cutoff is 12, and the
        /// value returned can be just under 12.
        /// </summary>
        public float calculateTextSize(TextView textView, float viewWidth, float viewHeight)
        {

            int availableWidth = 8;
            int availableHeight = 4;

            float textSize = textView.TextSize; //current TextSize

            //calculate margin taking into the TextSize
            double margin = textSize * 0.3;

            // After each dimension is converted by PixelToDpiConverter.Convert, 16 is taken off
            // the width and 8 off the height as padding.
            float maxWidth = PixelToDpiConverter.Convert(viewWidth) - availableWidth * 2; //available width
            float maxHeight = PixelToDpiConverter.Convert(viewHeight) - availableHeight * 2; //available height

            float textWidth = SmartTextUtils.CalculateTextViewWidth(textView.Text, textSize, textView.Paint);
            float textHeight = calculateTextHeight(textView, textSize);

            // CompareTo returning 0 also counts as not fitting, so text exactly as wide as the
            // limit still shrinks.
            while (textWidth.CompareTo(maxWidth) >= 0 || textHeight.CompareTo(maxHeight) >= 0)
            {
                textSize *= 0.95f; //decreases textSize by 5%, the user shouldn't notice

                if (textSize < margin)
                {
                    break;
                }

                //update width and height
                textWidth = SmartTextUtils.CalculateTextViewWidth(textView.Text, textSize, textView.Paint);
                textHeight = calculateTextHeight(textView, textSize);
            }
            return textSize;
        }

        /// <summary>
        /// Sets the shared paint to the trial size only long enough to read its font metrics, then
        /// restores it so the TextView keeps drawing at its own size. Ascent is negative, so ascent
        /// −30 and descent 8 give a height of 38.
        /// </summary>
        float calculateTextHeight(TextView tv, float textSize)
        {
            TextPaint textPaint = tv.Paint;
            float tempTextSize = textPaint.TextSize;

            textPaint.TextSize = textSize;
            Paint.FontMetrics fm = textPaint.GetFontMetrics();
            float height = fm.Descent - fm.Ascent;

            textPaint.TextSize = tempTextSize;
            return height;
        }

        GradientDrawable createGradientDrawable(Color color, int radius, int borderWidth, Color borderColor)
        {
            GradientDrawable gd = new GradientDrawable();
            gd.SetColor(color);
            gd.SetCornerRadius(radius);
            gd.SetStroke(borderWidth, borderColor);
            return gd;
        }

        StateListDrawable createToggleBackground()
        {
            StateListDrawable states = new StateListDrawable();
            // The checked fill is 2 px less rounded so it sits inside the group's border; radii
            // below 2 clamp to 0, so a radius of 1 gives −1 and then 0.
            int value = (int)_toggleRadius - 2;
            value = value >= 0 ? value : 0;
            states.AddState(new int[] { Android.Resource.Attribute.StateChecked },
                createGradientDrawable(_toggleCheckedBackgroundColor, value,
                    (int)_toggleBorderWidth, _toggleBorderColor));
            // The empty state set matches any state, so it comes after the checked entry, and
            // unchecked buttons stay transparent over the group background.
            states.AddState(new int[0], new ColorDrawable(Color.Transparent));

            return states;
        }

        void setTextColor()
        {
            // The order matches the colors below: the checked entry comes before the empty
            // catch-all, which would otherwise match first.
            int[][] states = new int[][]
            {
            new int[] {Android.Resource.Attribute.StateChecked}, new int[0]
            };
            int[] colors = new int[]
            {
            _toggleCheckedTextColor, _toggleTextColor
            };

            // The null checks cover setter calls made while the buttons do not exist.
            buttonOn?.SetTextColor(new Android.Content.Res.ColorStateList(states, colors));
            buttonOff?.SetTextColor(new Android.Content.Res.ColorStateList(states, colors));
        }

        RadioButton createRadioButton()
        {
            // Zero width with weight 1 splits the group's width equally between the two buttons.
            RadioGroup.LayoutParams layoutParams = new RadioGroup.LayoutParams(0, LayoutParams.MatchParent);
            layoutParams.Weight = 1;
            RadioButton radioButton = new RadioButton(Context) { LayoutParameters = layoutParams, Gravity = GravityFlags.Center };
            radioButton.SetMaxLines(1);
            // An empty StateListDrawable replaces the radio circle, so only the text and
            // background show.
            radioButton.SetButtonDrawable(new StateListDrawable());
            return radioButton;
        }

        public void OnGlobalLayout()
        {
            // Removing the listener makes each registration fire once; setAutoTextSize registers
            // again if the width is still 0.
            ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            setAutoTextSize();
        }
    }
}

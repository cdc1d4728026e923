namespace Shared
{
    /// <summary>
    /// One door to the platform's loading overlay, set once at setup through Initialize; each call
    /// is passed on to it.
    /// </summary>
    public class HUD : IHud
    {
        public static HUD Instance { get; } = new HUD();

        private IHud hud;

        private HUD() { }

        public void Initialize(IHud hud)
        {
            this.hud = hud;
        }

        public void Show(string title = "")
        {
            hud.Show(title);
        }

        public void Hide()
        {
            hud.Hide();
        }

        public void SetTitle(string title)
        {
            hud.SetTitle(title);
        }

        public int SecondsForTimeOut
        {
            get { return hud.SecondsForTimeOut; }
            set { hud.SecondsForTimeOut = value; }
        }
    }
}

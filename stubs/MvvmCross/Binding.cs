// Stands in for MvvmCross: fluent bindings (CreateBinding/CreateBindingSet/For/To/Apply/ClearAllBindings) over INotifyPropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        void RegisterBinding(object target, IMvxBinding binding);
        void ClearBindings(object target);
        void ClearAllBindings();
    }

    public interface IMvxBinding : IDisposable
    {
        void SetSource(object source);
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<KeyValuePair<object, IMvxBinding>> bindings = new List<KeyValuePair<object, IMvxBinding>>();
        private object dataContext;

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                foreach (var binding in bindings.ToList()) binding.Value.SetSource(value);
            }
        }

        public void RegisterBinding(object target, IMvxBinding binding) => bindings.Add(new KeyValuePair<object, IMvxBinding>(target, binding));

        public void ClearBindings(object target)
        {
            foreach (var binding in bindings.Where(b => ReferenceEquals(b.Key, target)).ToList())
            {
                binding.Value.Dispose();
                bindings.Remove(binding);
            }
        }

        public void ClearAllBindings()
        {
            foreach (var binding in bindings) binding.Value.Dispose();
            bindings.Clear();
        }
    }

    /// <summary>
    /// Keeps target.TargetPath equal to source.SourcePath: copies at SetSource and whenever an object along
    /// the source path raises PropertyChanged for its step (or for all properties); a step that changes is re-followed.
    /// </summary>
    public class MvxPathBinding : IMvxBinding
    {
        private readonly object target;
        private readonly MemberInfo[] targetPath;
        private readonly MemberInfo[] sourcePath;
        private readonly INotifyPropertyChanged[] observed;
        private readonly PropertyChangedEventHandler[] handlers;
        private readonly Action unwatchTarget;
        private object source;
        private bool pushing;

        public MvxPathBinding(object target, MemberInfo[] targetPath, MemberInfo[] sourcePath)
        {
            this.target = target;
            this.targetPath = targetPath;
            this.sourcePath = sourcePath;
            observed = new INotifyPropertyChanged[sourcePath.Length];
            handlers = new PropertyChangedEventHandler[sourcePath.Length];
            // What the user types into an EditText goes back to the source.
            if (Walk(target, targetPath, targetPath.Length - 1) is Android.Widget.EditText edit && targetPath.Last().Name == "Text")
            {
                // Only an EditText's Text is watched for the user's edits in this stub, so only it
                // writes back to the source; MvvmCross also writes back from other two-way
                // targets, such as a CompoundButton's Checked.
                EventHandler<Android.Text.TextChangedEventArgs> typed = (sender, e) => TargetChanged();
                edit.TextChanged += typed;
                unwatchTarget = () => edit.TextChanged -= typed;
            }
        }

        public void SetSource(object newSource)
        {
            source = newSource;
            Follow(0);
        }

        private void Follow(int from)
        {
            var current = Try(() => Walk(source, sourcePath, from));
            for (int i = from; i < sourcePath.Length; i++)
            {
                if (observed[i] != null) observed[i].PropertyChanged -= handlers[i];
                observed[i] = current as INotifyPropertyChanged;
                if (observed[i] != null)
                {
                    int step = i;
                    handlers[i] = (sender, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == sourcePath[step].Name) Follow(step + 1);
                    };
                    observed[i].PropertyChanged += handlers[i];
                }
                current = current == null ? null : Try(() => GetValue(sourcePath[i], current));
            }
            Try(() => { Push(current); return null; });
        }

        /// <summary>A failing getter or setter leaves the binding as it is and is logged, as a binding warning.</summary>
        private object Try(Func<object> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                Console.WriteLine("MvxBind: " + string.Join(".", sourcePath.Select(m => m.Name)) + " -> " + targetPath.Last().Name + " failed: " + (e.InnerException ?? e));
                return null;
            }
        }

        private void Push(object value)
        {
            var owner = Walk(target, targetPath, targetPath.Length - 1);
            if (owner == null) return;
            var member = targetPath[targetPath.Length - 1];
            pushing = true;
            try { SetValue(member, owner, Convert(value, MemberType(member))); }
            finally { pushing = false; }
        }

        private void TargetChanged()
        {
            if (pushing) return;
            var owner = Walk(source, sourcePath, sourcePath.Length - 1);
            if (owner == null) return;
            var member = sourcePath[sourcePath.Length - 1];
            Try(() =>
            {
                var value = GetValue(targetPath[targetPath.Length - 1], Walk(target, targetPath, targetPath.Length - 1));
                SetValue(member, owner, Convert(value, MemberType(member)));
                return null;
            });
        }

        public void Dispose()
        {
            for (int i = 0; i < observed.Length; i++)
                if (observed[i] != null) observed[i].PropertyChanged -= handlers[i];
            Array.Clear(observed, 0, observed.Length);
            unwatchTarget?.Invoke();
        }

        private static object Walk(object start, MemberInfo[] path, int count)
        {
            for (int i = 0; i < count && start != null; i++) start = GetValue(path[i], start);
            return start;
        }

        private static object GetValue(MemberInfo member, object obj)
            => member is PropertyInfo p ? p.GetValue(obj) : ((FieldInfo)member).GetValue(obj);

        private static void SetValue(MemberInfo member, object obj, object value)
        {
            if (member is PropertyInfo p) p.SetValue(obj, value);
            else ((FieldInfo)member).SetValue(obj, value);
        }

        private static Type MemberType(MemberInfo member)
            => member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;

        private static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return value.ToString();
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            return underlying.IsEnum ? Enum.Parse(underlying, value.ToString())
                : System.Convert.ChangeType(value, underlying, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>x => x.A.B.C as [A, B, C].</summary>
        public static MemberInfo[] PathOf(LambdaExpression expression)
        {
            var path = new List<MemberInfo>();
            var body = expression.Body;
            while (body is UnaryExpression unary && body.NodeType == ExpressionType.Convert) body = unary.Operand;
            while (body is MemberExpression member)
            {
                path.Insert(0, member.Member);
                body = member.Expression;
            }
            if (!(body is ParameterExpression))
                throw new NotSupportedException("Binding path must be a chain of properties: " + expression);
            return path.ToArray();
        }
    }

    public class MvxFluentBindingDescription<TTarget> where TTarget : class
    {
        protected readonly IMvxBindingContextOwner owner;
        protected readonly TTarget target;
        protected MemberInfo[] targetPath;
        protected MemberInfo[] sourcePath;

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            this.owner = owner;
            this.target = target;
        }

        public MvxFluentBindingDescription<TTarget> For(Expression<Func<TTarget, object>> targetProperty)
        {
            targetPath = MvxPathBinding.PathOf(targetProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourceProperty)
        {
            sourcePath = MvxPathBinding.PathOf(sourceProperty);
            return this;
        }

        /// <summary>
        /// If For was never called, targetPath is still null and the MvxPathBinding constructor
        /// below throws on it; MvvmCross instead falls back to the view's default binding property,
        /// such as Text for a TextView.
        /// </summary>
        public void Apply()
        {
            var context = owner.BindingContext;
            var binding = new MvxPathBinding(target, targetPath, sourcePath);
            context.RegisterBinding(target, binding);
            binding.SetSource(context.DataContext);
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : MvxFluentBindingDescription<TTarget> where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target) : base(owner, target) { }

        public new MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            base.For(targetProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            To<TSource>(sourceProperty);
            return this;
        }
    }

    /// <summary>Collects bindings; Apply applies the ones not applied yet.</summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget owner;
        private readonly List<Action> pending = new List<Action>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner) => this.owner = owner;

        public MvxFluentBindingDescription<TChild, TSource> Bind<TChild>(TChild child) where TChild : class
        {
            var description = new MvxFluentBindingDescription<TChild, TSource>(owner, child);
            pending.Add(description.Apply);
            return description;
        }

        public void Apply()
        {
            var apply = pending.ToList();
            pending.Clear();
            apply.ForEach(a => a());
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this IMvxBindingContextOwner owner, TTarget target) where TTarget : class
            => new MvxFluentBindingDescription<TTarget>(owner, target);

        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget owner)
            where TOwningTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(owner);

        public static void ClearBindings(this IMvxBindingContextOwner owner, object target) => owner.BindingContext.ClearBindings(target);

        public static void ClearAllBindings(this IMvxBindingContextOwner owner) => owner.BindingContext.ClearAllBindings();
    }
}

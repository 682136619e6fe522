// Stand-in for MvvmCross.Droid (Cirrious.MvvmCross.Binding one-way property binding): own code written from the callers in 001.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    /// <summary>
    /// Keeps a target's property set to the value at the end of a property path of the source
    /// (source → target only). It follows PropertyChanged on every step of the path and sets the
    /// target on the main thread; a null step gives the target property's default.
    /// </summary>
    public sealed class MvxPropertyBinding : IDisposable
    {
        readonly object _target;
        readonly PropertyInfo _targetProperty;
        readonly PropertyInfo[] _sourcePath;
        readonly List<Action> _unsubscribes = new List<Action>();
        object _source;
        bool _disposed;

        public MvxPropertyBinding(object target, PropertyInfo targetProperty, PropertyInfo[] sourcePath)
        {
            _target = target;
            _targetProperty = targetProperty;
            _sourcePath = sourcePath;
        }

        /// <summary>The properties a lambda such as vm => vm.A.B reads, first to last.</summary>
        public static PropertyInfo[] PathOf(LambdaExpression expression)
        {
            var path = new List<PropertyInfo>();
            var body = expression.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }
            while (body is MemberExpression member)
            {
                path.Insert(0, (PropertyInfo)member.Member);
                body = member.Expression;
            }
            return path.ToArray();
        }

        public void SetSource(object source)
        {
            _source = source;
            Update();
        }

        void Update()
        {
            if (_disposed)
            {
                return;
            }

            Unsubscribe();
            var value = _source;
            foreach (var property in _sourcePath)
            {
                if (value == null || !property.DeclaringType.IsInstanceOfType(value))
                {
                    value = null;
                    break;
                }

                if (value is INotifyPropertyChanged notifying)
                {
                    PropertyChangedEventHandler handler = (sender, args) =>
                    {
                        if (string.IsNullOrEmpty(args.PropertyName) || args.PropertyName == property.Name)
                        {
                            OnMainThread(Update);
                        }
                    };
                    notifying.PropertyChanged += handler;
                    _unsubscribes.Add(() => notifying.PropertyChanged -= handler);
                }
                value = property.GetValue(value);
            }

            if (value == null && _targetProperty.PropertyType.IsValueType)
            {
                value = Activator.CreateInstance(_targetProperty.PropertyType);
            }
            _targetProperty.SetValue(_target, value);
        }

        static void OnMainThread(Action action)
        {
            IMvxMainThreadDispatcher dispatcher;
            if (Mvx.TryResolve(out dispatcher))
            {
                dispatcher.RequestMainThreadAction(action);
            }
            else
            {
                action();
            }
        }

        void Unsubscribe()
        {
            foreach (var unsubscribe in _unsubscribes)
            {
                unsubscribe();
            }
            _unsubscribes.Clear();
        }

        public void Dispose()
        {
            _disposed = true;
            Unsubscribe();
        }
    }
}

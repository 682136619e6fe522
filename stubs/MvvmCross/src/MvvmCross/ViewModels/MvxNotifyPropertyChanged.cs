// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.ViewModels property-change base classes): own code written from the callers in 005.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Cirrious.CrossCore.Platform;

namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        void RaisePropertyChanged<T>(Expression<Func<T>> property);
    }

    public abstract class MvxMainThreadDispatchingObject
    {
        /// <summary>Runs the action through the platform's main-thread dispatcher; the caller does not wait.</summary>
        protected void InvokeOnMainThread(Action action)
        {
            MvxMainThread.Run(action);
        }
    }

    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, IMvxNotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the member the lambda reads (its owner need not be this
        /// object), on the main thread.
        /// </summary>
        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The lambda must read a property", "property");
            }

            var args = new PropertyChangedEventArgs(member.Member.Name);
            InvokeOnMainThread(() =>
            {
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, args);
                }
            });
        }
    }
}

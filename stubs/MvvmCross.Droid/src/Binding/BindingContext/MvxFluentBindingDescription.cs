// Stand-in for MvvmCross.Droid (Cirrious.MvvmCross.Binding.BindingContext fluent bindings): own code written from the callers in 001.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    /// <summary>One binding being described: a target property (For) and a source path (To).</summary>
    public abstract class MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        readonly TTarget _target;

        protected MvxBaseFluentBindingDescription(TTarget target)
        {
            _target = target;
        }

        protected PropertyInfo TargetProperty { get; set; }

        protected PropertyInfo[] SourcePath { get; set; }

        internal MvxPropertyBinding CreateBinding()
        {
            return new MvxPropertyBinding(_target, TargetProperty, SourcePath);
        }

        protected PropertyInfo TargetPropertyNamed(string targetPropertyName)
        {
            return _target.GetType().GetProperty(targetPropertyName);
        }
    }

    /// <summary>A binding whose target is the context owner itself; Apply registers it there.</summary>
    public class MvxFluentBindingDescription<TTarget> : MvxBaseFluentBindingDescription<TTarget>
        where TTarget : class, IMvxBindingContextOwner
    {
        readonly TTarget _owner;

        public MvxFluentBindingDescription(TTarget owner)
            : base(owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TTarget> For(string targetPropertyName)
        {
            TargetProperty = TargetPropertyNamed(targetPropertyName);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourceProperty)
        {
            SourcePath = MvxPropertyBinding.PathOf(sourceProperty);
            return this;
        }

        public void Apply()
        {
            _owner.BindingContext.RegisterBinding(CreateBinding());
        }
    }

    /// <summary>A binding of a set; the set's Apply registers it.</summary>
    public class MvxFluentBindingDescription<TTarget, TSource> : MvxBaseFluentBindingDescription<TTarget>
        where TTarget : class
    {
        public MvxFluentBindingDescription(TTarget target)
            : base(target)
        {
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            TargetProperty = MvxPropertyBinding.PathOf(targetProperty)[0];
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            SourcePath = MvxPropertyBinding.PathOf(sourceProperty);
            return this;
        }

        /// <summary>Every binding here is one-way (source to target).</summary>
        public MvxFluentBindingDescription<TTarget, TSource> OneWay()
        {
            return this;
        }
    }

    /// <summary>Bindings of child targets to the owner's data context, registered together by Apply.</summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        readonly TOwningTarget _owner;
        readonly List<Func<MvxPropertyBinding>> _descriptions = new List<Func<MvxPropertyBinding>>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(childTarget);
            _descriptions.Add(description.CreateBinding);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions)
            {
                _owner.BindingContext.RegisterBinding(description());
            }
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this TTarget target)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescription<TTarget>(target);
        }

        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget target)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TTarget, TSource>(target);
        }
    }
}

// Stand-in for MvvmCross.Droid (Cirrious.MvvmCross.Binding.BindingContext binding context): own code written from the callers in 001.
using System.Collections.Generic;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    /// <summary>The data context (source) of an owner's bindings and the bindings themselves.</summary>
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }

        void RegisterBinding(MvxPropertyBinding binding);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>A new data context is handed to every binding held.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<MvxPropertyBinding> _bindings = new List<MvxPropertyBinding>();
        object _dataContext;

        public object DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings)
                {
                    binding.SetSource(value);
                }
            }
        }

        public void RegisterBinding(MvxPropertyBinding binding)
        {
            _bindings.Add(binding);
            binding.SetSource(_dataContext);
        }

        public void ClearAllBindings()
        {
            foreach (var binding in _bindings)
            {
                binding.Dispose();
            }
            _bindings.Clear();
        }
    }
}

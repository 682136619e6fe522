// Stand-in for MvvmCross 3 (view-model construction and Init): own code written from the callers in 005.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cirrious.CrossCore;

namespace Cirrious.MvvmCross.ViewModels
{
    /// <summary>The platform calls it to build the view model a request names.</summary>
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        /// <summary>
        /// Constructs the view model by constructor injection, calls every public Init (base
        /// class ones first) with the request's values matched to the parameter names
        /// (case-insensitive; a missing value gives the parameter type's default), then Start.
        /// No view model keeps saved state, so savedState is not read.
        /// </summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            var values = new MvxBundle(request.ParameterBundle.Data).Data;

            var initMethods = request.ViewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "Init")
                .OrderBy(m => Depth(m.DeclaringType))
                .ThenBy(m => m.MetadataToken);
            foreach (var init in initMethods)
            {
                var arguments = init.GetParameters()
                    .Select(p => ToParameterValue(values.TryGetValue(p.Name, out var text) ? text : null, p.ParameterType))
                    .ToArray();
                init.Invoke(viewModel, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }

            viewModel.Start();
            return viewModel;
        }

        static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type.BaseType; t != null; t = t.BaseType)
            {
                depth++;
            }
            return depth;
        }

        static object ToParameterValue(string text, Type type)
        {
            if (text == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                return Enum.Parse(target, text, true);
            }
            return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }
    }
}

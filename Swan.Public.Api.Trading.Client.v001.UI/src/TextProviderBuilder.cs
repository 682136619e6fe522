using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.Plugins.JsonLocalisation;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI
{
    /// <summary>
    /// Loads the shared, exception, enum and per-view-model text files under the general namespace
    /// from the Text folder, each with its optional per-product-type file "{type key}.{ProductType}".
    /// </summary>
    public class TextProviderBuilder : MvxTextProviderBuilder
    {
        public TextProviderBuilder() : base(Constants.GeneralNamespace, Constants.TextResourcesRootFolder)
        {
        }

        protected override IDictionary<string, string> ResourceFiles
        {
            get
            {
                var typeKeys = new List<string>
                {
                    Constants.SharedTextResourcesFileName,
                    Constants.TradeRejectionReasonFileName,
                    Constants.OrderRejectionReasonFileName,
                    Constants.ClientExceptionFileName,
                    Constants.LedgerProcessTypeFileName
                };
                // View models read their texts under their own type name.
                typeKeys.AddRange(typeof(TextProviderBuilder).Assembly.GetTypes()
                    .Where(type => !type.IsAbstract && type.Name.EndsWith("ViewModel"))
                    .Select(type => type.Name));

                var resourceFiles = new Dictionary<string, string>();
                foreach (var typeKey in typeKeys)
                {
                    resourceFiles[typeKey] = typeKey;
                    foreach (ProductType productType in Enum.GetValues(typeof(ProductType)))
                    {
                        var productTypeKey = typeKey + "." + productType;
                        resourceFiles[productTypeKey] = productTypeKey;
                    }
                }
                return resourceFiles;
            }
        }
    }
}

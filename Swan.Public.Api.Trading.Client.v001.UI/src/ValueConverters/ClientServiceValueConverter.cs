/*
 * Adds lazy access to the client service for text-based converters. The service is resolved on the
 * first use of ClientService, once per converter instance.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class ClientServiceValueConverter<T> : TextServiceValueConverter<T>
    {
        private Lazy<IClientService> _clientService = new Lazy<IClientService>(Mvx.Resolve<IClientService>);

        public IClientService ClientService
        {
            get { return _clientService.Value; }
        }
    }
}

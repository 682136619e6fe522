/*
 * Creates a new LsHandyTableListener on each Get call, all sharing the factory's context, so each
 * subscription gets its own listener and event.
 */
namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    internal class LsHandyTableListenerFactory : ILsHandyTableListenerFactory
    {
        private readonly ISwanClientContext _swanClientContext;

        public LsHandyTableListenerFactory(ISwanClientContext swanClientContext)
        {
            _swanClientContext = swanClientContext;
        }

        public ILsHandyTableListener Get()
        {
            return new LsHandyTableListener(_swanClientContext);
        }
    }
}

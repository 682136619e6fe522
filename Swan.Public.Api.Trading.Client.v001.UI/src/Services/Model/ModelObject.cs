/*
 * Base for model wrappers: it holds a validity flag that subclasses set, and Dispose runs the
 * subclass's DoDispose, passing any exception to the error reporting service instead of letting it
 * escape.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public abstract class ModelObject : IModelObject, System.IDisposable
    {

        private readonly IErrorReportingService _errorReportingService;
        protected ModelObject(IErrorReportingService errorReportingService)
        {
            _errorReportingService = errorReportingService;
        }

        public bool IsValid { get; protected set; }

        public void Dispose()
        {
            try
            {
                DoDispose();
            }
            catch (System.Exception e)
            {
                _errorReportingService.StoreError(this, e);
            }
        }

        public abstract void DoDispose();


    }
}

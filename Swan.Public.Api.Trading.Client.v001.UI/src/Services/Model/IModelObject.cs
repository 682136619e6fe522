/*
 * Base for disposable model objects, adding an IsValid flag for callers to check.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using System;

    public interface IModelObject : IDisposable
    {
        bool IsValid { get; }
    }
}

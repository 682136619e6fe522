/*
 * Exposes this assembly's internal types to the two named test assemblies.
 */
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Swan.Api.Client.Tests")]
[assembly: InternalsVisibleTo("Swan.Api.Client.Integration.Tests")]

namespace Swan.Api.Client
{
    internal class NamespaceDoc
    {
    }
}

/*
 * Holds an empty class that carries the namespace's documentation.
 */
namespace Swan.Public.Api.Trading.Client.v001.FinancialProfile
{
	internal class NamespaceDoc
	{
	}
}

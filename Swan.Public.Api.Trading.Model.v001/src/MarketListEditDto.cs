/*
 * Holds only a name, which can be set from within the same assembly, and has a public
 * parameterless constructor.
 */
namespace Swan.Public.Api.Trading.Model.v001 {
	public class MarketListEditDto {
		public string Name { get; internal set; }
		#pragma warning disable 1591

		public MarketListEditDto() {
		}
		#pragma warning restore 1591
	}
}

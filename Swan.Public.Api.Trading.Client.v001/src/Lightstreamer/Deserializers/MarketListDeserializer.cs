/*
 * Maps a streamed market-list update to a MarketListDto. GetData builds the list's own id and its
 * parent id, each from a type-and-number pair, then reads the name and the default flag and parses
 * the children from a JSON field. FieldNames lists the keys in the same order as indices 6 to 12,
 * after the standard names. Only the top level is read field by field; the children arrive already
 * nested as JSON.
 */
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    using Swan.Api.Client.Extensions;
    using Swan.Api.Client.Lightstreamer;
    using Swan.Api.Client.Lightstreamer.Deserializers;
    using Swan.Public.Api.Trading.Model.v001;
    using System.Collections.Generic;
    using System.Globalization;

    internal class MarketListDeserializer : Deserializer<MarketListDto>
    {
        #region Private readonly fields

        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        #endregion

        #region Protected constants

        protected const string IdType = "id.t";
        protected const string IdId = "id.id";
        protected const string Name = "n";
        /// <summary>
        /// Here the key "id" is the default flag, while the list's own id comes from "id.t" and
        /// "id.id".
        /// </summary>
        protected const string IsDefault = "id";
        protected const string ParentIdType = "pid.t";
        protected const string ParentIdId = "pid.id";
        protected const string Children = "cs";

        /// <summary>
        /// Each index must match its key's place in FieldNames, so reordering or inserting a key
        /// shifts every later index.
        /// </summary>
        protected const int IdTypeIndex = 6;
        protected const int IdIdIndex = 7;
        protected const int NameIndex = 8;
        protected const int IsDefaultIndex = 9;
        protected const int ParentIdTypeIndex = 10;
        protected const int ParentIdIdIndex = 11;
        protected const int ChildrenIndex = 12;

        #endregion

        #region Public Method

        public override LightstreamerMessage<MarketListDto> GetData(global::Lightstreamer.DotNet.Client.IUpdateInfo serializedData)
        {
            var idType = serializedData.GetEnum<MarketListType>(IdTypeIndex);
            var idId = serializedData.GetInt(IdIdIndex);
            // Both this id and the parent id pair a MarketListType with an int, read from two
            // separate fields.
            var id = new MarketListIdDto(idType, idId);
            var name = serializedData.GetNewValue(NameIndex);
            var isDefault = serializedData.GetBool(IsDefaultIndex);
            var parentType = serializedData.GetEnum<MarketListType>(ParentIdTypeIndex);
            var parentIdId = serializedData.GetInt(ParentIdIdIndex);
            var parentId = new MarketListIdDto(parentType, parentIdId);
            // FromJson decodes the children straight from JSON into MarketListDto values, not
            // through this deserializer, so any deeper nesting is whatever that JSON holds.
            var children = serializedData.GetNewValue(ChildrenIndex).FromJson<List<MarketListDto>>();

            var data = new MarketListDto(
                id, 
                name, 
                isDefault, 
                parentId, 
                children);

            // The DTO and the raw update both go to the inherited GetMessage.
            return this.GetMessage(data, serializedData);
        }

        public override string[] FieldNames
        {
            get
            {
                // Standard names first, then the seven keys in index order, built anew on each
                // read of the property.
                var fieldNames = this.GetStandardFieldNames();
                fieldNames.Add(IdType);
                fieldNames.Add(IdId);
                fieldNames.Add(Name);
                fieldNames.Add(IsDefault);
                fieldNames.Add(ParentIdType);
                fieldNames.Add(ParentIdId);
                fieldNames.Add(Children);
                return fieldNames.ToArray();
            }
        }

        #endregion
    }
}

/*
 * Maps a Response message to protobuf-net: the outer message holds a repeated list of
 * ResponseGroup entries, and each entry can carry any mix of optional sub-messages (context, apps,
 * comments, image, categories, subcategories). Both classes keep unknown fields in their own
 * extension object, so data this contract does not map can be kept on a round trip.
 */
namespace Market
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Response")]
    public partial class Response : global::ProtoBuf.IExtensible
    {
        public Response() { }

        /// <summary>
        /// The list is created once and has no setter, so callers and the deserializer add entries
        /// to this same instance rather than replacing it; it is empty, never null, when nothing
        /// was read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Response.ResponseGroup> _responsegroup = new global::System.Collections.Generic.List<Response.ResponseGroup>();
        /// <summary>
        /// DataFormat.Group writes each entry as a start-group/end-group pair under tag 1 instead
        /// of a length-prefixed block, so the encoding must match what the other side expects.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"responsegroup", DataFormat = global::ProtoBuf.DataFormat.Group)]
        public global::System.Collections.Generic.List<Response.ResponseGroup> Responsegroup
        {
            get { return _responsegroup; }
        }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseGroup")]
        public partial class ResponseGroup : global::ProtoBuf.IExtensible
        {
            public ResponseGroup() { }

            /// <summary>
            /// Every sub-message field starts as null, and DefaultValue(null) marks null as
            /// "absent", so an unset property adds nothing to the output.
            /// </summary>
            private ResponseContext _context = null;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public ResponseContext Context
            {
                get { return _context; }
                set { _context = value; }
            }

            private AppsResponse _appsResponse = null;
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"appsResponse", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public AppsResponse AppsResponse
            {
                get { return _appsResponse; }
                set { _appsResponse = value; }
            }

            private CommentsResponse _commentsResponse = null;
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"commentsResponse", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public CommentsResponse CommentsResponse
            {
                get { return _commentsResponse; }
                set { _commentsResponse = value; }
            }

            private GetImageResponse _imageResponse = null;
            /// <summary>
            /// Tag numbers, not declaration order, identify fields on the wire: image is 10,
            /// categories 20 and subcategories 13, so changing a number breaks compatibility with
            /// existing data.
            /// </summary>
            [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"imageResponse", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public GetImageResponse ImageResponse
            {
                get { return _imageResponse; }
                set { _imageResponse = value; }
            }

            private CategoriesResponse _categoriesResponse = null;
            [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"categoriesResponse", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public CategoriesResponse CategoriesResponse
            {
                get { return _categoriesResponse; }
                set { _categoriesResponse = value; }
            }

            private SubCategoriesResponse _subCategoriesResponse = null;
            [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"subCategoriesResponse", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue(null)]
            public SubCategoriesResponse SubCategoriesResponse
            {
                get { return _subCategoriesResponse; }
                set { _subCategoriesResponse = value; }
            }

            /// <summary>
            /// Holds fields read from the wire that match no ProtoMember tag in this class;
            /// Extensible.GetExtensionObject creates it only when createIfMissing is true.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Unknown fields at the outer Response level, kept apart from those stored in each group.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

namespace Galravia.API.DataAccessLayer.Communication
{
    /// <summary>
    /// A template key and the value (and style) it is replaced with.
    /// </summary>
    public class KeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string CSS { get; set; }
        public bool IsEmbeddedImage { get; set; }
        public bool IsStaticKey { get; set; }
    }
}

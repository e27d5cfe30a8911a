namespace TALLERIO
{
    /// <summary>
    /// One channel of the data store: its number as text, "1" to "960", and its frequency text,
    /// such as "27.18500", or "" when the channel is unused.
    /// </summary>
    public class ChannelInfo
    {
        public string Id { get; set; }
        public string Frequency { get; set; }
    }
}

namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// A playlist, on the phone or in the music library.
    /// </summary>
    public class AudioPlayList
    {
        public AudioPlayList()
        {
        }

        public AudioPlayList(int id, string name, string updateTime)
        {
            Id = id;
            Name = name;
            UpdateTime = updateTime;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string UpdateTime { get; set; }
    }
}

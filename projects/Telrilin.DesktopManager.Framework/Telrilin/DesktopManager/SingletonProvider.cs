namespace Telrilin.DesktopManager
{
    /// <summary>
    /// One shared instance of T, made on first use.
    /// </summary>
    public class SingletonProvider<T> where T : new()
    {
        private static readonly object syncRoot = new object();
        private static T instance;

        public static T Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new T();
                    }
                    return instance;
                }
            }
        }
    }
}

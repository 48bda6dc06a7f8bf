namespace BelveNex.Plugins.SystemPlugin.ServiceManagers
{
    /// <summary>
    /// One running process as a process list shows it.
    /// </summary>
    public class ProcessInfo
    {
        public ProcessInfo(string name, int id)
        {
            Name = name;
            Id = id;
        }

        /// <summary>The process name without its ".exe", as the name steps look it up.</summary>
        public string Name { get; private set; }

        public int Id { get; private set; }

        /// <summary>The name an editable process combo shows and takes as its text.</summary>
        public override string ToString()
        {
            return Name;
        }
    }
}

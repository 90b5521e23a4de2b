namespace System.Windows.Data
{
    /// <summary>
    /// Stand-in for a WPF binding: only the bound property's path; Name gives the same path.
    /// </summary>
    public class Binding
    {
        public Binding(string path)
        {
            Path = new PropertyPath(path);
        }

        public PropertyPath Path { get; set; }

        public string Name
        {
            get { return Path?.Path; }
        }
    }
}

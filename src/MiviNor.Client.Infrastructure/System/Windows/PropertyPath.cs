namespace System.Windows
{
    /// <summary>
    /// Stand-in for a WPF property path: the property name as text.
    /// </summary>
    public class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; set; }
    }
}

// Stand-in for the IIS metabase (IIS://host/W3SVC/1/Root/...), which Linux lacks: keeps the
// properties set on each path in memory of this process. The web server that replaces IIS here
// reads none of them.
using System.Collections;

namespace IisMetabase
{
	public class MetabaseEntry
	{
		private static Hashtable _entries = new Hashtable();

		public Hashtable Properties;

		public MetabaseEntry(string path)
		{
			lock (_entries)
			{
				if (_entries[path.ToLower()] == null)
					_entries[path.ToLower()] = new Hashtable();
				Properties = (Hashtable)_entries[path.ToLower()];
			}
		}
	}
}

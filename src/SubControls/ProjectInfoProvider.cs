using System.Collections.Generic;
using System.Linq;
using WpfAutoComplete.Controls;

namespace ElviLor.SubControls
{
    /// <summary>
    /// Autocomplete source for the cash-flow search: project Key to Name, matched on any part of
    /// the name.
    /// </summary>
    public class ProjectInfoProvider : ISearchDataProvider
    {
        private Dictionary<object, string> _projects;

        public ProjectInfoProvider(Dictionary<object, string> projects)
        {
            _projects = projects;
        }

        public Dictionary<object, string> Search(string text)
        {
            return _projects.Where(p => p.Value != null && p.Value.Contains(text)).ToDictionary(p => p.Key, p => p.Value);
        }
    }
}

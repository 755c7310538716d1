/*
 * Owns its own PanelBar, created in the constructor, and forwards file-based load and save calls
 * to it. The instance is private and never exposed, so anything loaded can only be written back
 * out through later save calls on the same Persister.
 */
using System.ComponentModel;
using System.Linq;
using System.Web.Mvc;
namespace Norsarex.PanelBar.Mvc
{
    public class Persister
    {
        private PanelBar panelbar;

        /// <summary>
        /// Each Persister starts with an empty, separate PanelBar; no state is shared between
        /// Persister instances.
        /// </summary>
        public Persister()
        {
            panelbar = new PanelBar();
        }

        [Description("Loads the panelbar state from the specified file.")]
        public virtual void LoadState(string file)
        {
            panelbar.LoadState(file);
        }

        [Description("Saves the panelbar state to the specified file.")]
        public virtual void SaveState(string file)
        {
            panelbar.SaveState(file);
        }

        /// <summary>
        /// State and XML are two separate load/save pairs, and each one forwards the path unchanged
        /// to the matching PanelBar method.
        /// </summary>
        [Description("Loads the panelbar xml from the specified file.")]
        public virtual void LoadXml(string file)
        {
            panelbar.LoadXml(file);
        }

        [Description("Saves the panelbar xml to the specified file.")]
        public virtual void SaveXml(string file)
        {
            panelbar.SaveXml(file);
        }
    }
}

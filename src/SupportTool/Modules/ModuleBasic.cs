using System;
using System.Windows.Forms;

namespace SupportTool.Modules
{
    /// <summary>
    /// Base of the modules: a module fills vName, vDisplayName, vImages and vItemColl in its
    /// constructor and gathers its items in Gather.
    /// </summary>
    public abstract class ModuleBasic : iInfoModule
    {
        protected string vName;
        protected string vDisplayName;
        protected ImageList vImages = new ImageList();
        protected InfoItemCollection vItemColl = new InfoItemCollection();

        /// <summary>One section of Gather.</summary>
        public delegate void GatherInfoDelegate();

        public event EventHandler EventGatherFinished;

        public string Name { get { return vName; } }
        public string DisplayName { get { return vDisplayName; } }
        public ImageList Images { get { return vImages; } }

        public InfoItemCollection Items
        {
            get { return vItemColl; }
            set { vItemColl = value; }
        }

        public abstract void Gather();

        /// <summary>Repairs every item in the Repair state; a module that can repair overrides it.</summary>
        public virtual void Fix()
        {
        }

        /// <summary>Repairs the items of these names; a module that can repair overrides it.</summary>
        public virtual void Fix(string[] list)
        {
        }

        protected void TryGatherInfo(GatherInfoDelegate pgather, string pgroup)
        {
            TryGatherInfo(pgather, pgroup, null);
        }

        /// <summary>
        /// Runs one section; its exception puts the item of that id, or a new item in that group,
        /// into the Error state, and the rest of Gather goes on.
        /// </summary>
        protected void TryGatherInfo(GatherInfoDelegate pgather, string pgroup, string pid)
        {
            try
            {
                pgather();
            }
            catch (Exception ex)
            {
                InfoItem ii = pid == null ? null : vItemColl.FindItem(pid);
                if (ii == null)
                {
                    ii = new InfoItem() { Name = pid ?? "error", Field = "Chyba", Value = ex.Message, Group = pgroup };
                    vItemColl.Add(ii);
                }
                ii.Message = ex.Message;
                ii.State = eInfoItemState.Error;
                ii.Error = ex.ToString();
            }
        }

        protected void RiseEventGatherFinished(EventArgs e)
        {
            if (EventGatherFinished != null)
                EventGatherFinished(this, e);
        }
    }
}

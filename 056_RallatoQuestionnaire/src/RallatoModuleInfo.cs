using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinToolbars;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// What the manager's extension modules run in: the login's module list. Modules register
    /// themselves in DbLoginInfo.Modules; the manager asks it for those that put a menu on its
    /// toolbars (category "dashboard").
    /// </summary>
    public class RallatoContext
    {
        public LoginInfo DbLoginInfo { get; } = new LoginInfo();

        public class LoginInfo
        {
            public ModuleList Modules { get; } = new ModuleList();
        }

        public class ModuleList
        {
            private readonly List<RallatoModuleInfo> _modules = new List<RallatoModuleInfo>();

            public void Register(RallatoModuleInfo module)
            {
                _modules.Add(module);
            }

            /// <summary>The registered modules of the category that have sub-menu items, in registration order.</summary>
            public List<RallatoModuleInfo> GetModulesWithMenusByCategory(string category)
            {
                return _modules.Where(m => string.Equals(m.Category, category, StringComparison.OrdinalIgnoreCase) && m.SubItems.Count > 0).ToList();
            }
        }
    }

    public class SubItemEventArgs : EventArgs
    {
        public SubItemEventArgs(RallatoModuleInfo module, string key)
        {
            RallatoModule = module;
            Key = key;
        }

        public RallatoModuleInfo RallatoModule { get; }

        /// <summary>The key of the sub-menu item's tool.</summary>
        public string Key { get; }
    }

    public class SubItemClickEventArgs : SubItemEventArgs
    {
        public SubItemClickEventArgs(RallatoModuleInfo module, string key) : base(module, key) { }
    }

    public class SubItemAddingEventArgs : SubItemEventArgs
    {
        public SubItemAddingEventArgs(RallatoModuleInfo module, string key) : base(module, key) { }
    }

    public class SubItemRemovedEventArgs : SubItemEventArgs
    {
        public SubItemRemovedEventArgs(RallatoModuleInfo module, string key) : base(module, key) { }
    }

    public delegate void SubItemClickEventHandler(object source, SubItemClickEventArgs e);
    public delegate void SubItemAddingEventHandler(object source, SubItemAddingEventArgs e);
    public delegate void SubItemRemovedEventHandler(object source, SubItemRemovedEventArgs e);

    /// <summary>
    /// An extension module that puts a popup menu on a module's toolbars: its sub-items (key and
    /// caption) become buttons; a click on one runs the module's action for it.
    /// </summary>
    public class RallatoModuleInfo
    {
        public RallatoModuleInfo(string key, string caption, string category)
        {
            Key = key;
            Caption = caption;
            Category = category;
        }

        public string Key { get; }
        public string Caption { get; }
        public string Category { get; }

        /// <summary>Sub-menu items: tool key and caption.</summary>
        public Dictionary<string, string> SubItems { get; } = new Dictionary<string, string>();

        /// <summary>What a click on a sub-item does (context, sub-item key).</summary>
        public Action<RallatoContext, string> Action { get; set; }

        /// <summary>Whether the module has run since the last reset.</summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Adds the module's popup menu, with a button per sub-item, to the manager's tools; the menu
        /// raises SubItemClick when one of them is clicked.
        /// </summary>
        public ModuleToolMenu AddToolMenu(UltraToolbarsManager manager)
        {
            var menu = new PopupMenuTool(Key);
            menu.SharedProps.Caption = Caption;
            manager.Tools.Add(menu);
            foreach (KeyValuePair<string, string> sub in SubItems)
            {
                var button = new ButtonTool(sub.Key);
                button.SharedProps.Caption = sub.Value;
                manager.Tools.Add(button);
                menu.Tools.AddTool(sub.Key);
            }
            var toolMenu = new ModuleToolMenu(this);
            manager.ToolClick += (s, e) =>
            {
                if (SubItems.ContainsKey(e.Tool.Key))
                    toolMenu.OnSubItemClick(e.Tool.Key);
            };
            return toolMenu;
        }

        public void SubItemClicked(RallatoContext context, SubItemClickEventArgs e)
        {
            IsActive = true;
            Action?.Invoke(context, e.Key);
        }

        public void SubItemAdding(RallatoContext context, string key)
        {
        }

        public void SubItemRemoved(RallatoContext context, ToolBase tool)
        {
            SubItems.Remove(tool.Key);
        }

        /// <summary>Called when the manager resets its modules (a new patient or provider).</summary>
        public void StateReset()
        {
            IsActive = false;
        }
    }

    /// <summary>A module's menu on a toolbars manager and the events of its sub-items.</summary>
    public class ModuleToolMenu
    {
        private readonly RallatoModuleInfo _module;

        internal ModuleToolMenu(RallatoModuleInfo module)
        {
            _module = module;
        }

        public event SubItemAddingEventHandler SubItemAdding;
        public event SubItemRemovedEventHandler SubItemRemoved;
        public event SubItemClickEventHandler SubItemClick;

        internal void OnSubItemClick(string key)
        {
            SubItemClick?.Invoke(this, new SubItemClickEventArgs(_module, key));
        }
    }

    /// <summary>The modules that run with a module form's active extended state, with the types each handles.</summary>
    public class ModuleInfoCollection
    {
        private readonly Dictionary<RallatoModuleInfo, Type[]> _modules = new Dictionary<RallatoModuleInfo, Type[]>();

        public void AddExecuteActiveExtended(RallatoModuleInfo module, params Type[] moduleTypes)
        {
            _modules[module] = moduleTypes;
        }

        /// <summary>Gives the registered module for m (the same key), or leaves m when none is registered.</summary>
        public void ExecuteActiveExtended(ref RallatoModuleInfo m)
        {
            string key = m.Key;
            RallatoModuleInfo found = _modules.Keys.FirstOrDefault(x => x.Key == key);
            if (found != null)
                m = found;
        }

        public void Reset()
        {
            foreach (RallatoModuleInfo module in _modules.Keys)
                module.StateReset();
        }
    }

    /// <summary>The toolbar setup of the extension modules (which module menus a form shows).</summary>
    public class ToolModuleSetup
    {
    }
}

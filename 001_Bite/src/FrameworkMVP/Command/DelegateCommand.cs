using System;
using Bite.FrameworkMVP.MVP;

namespace Bite.FrameworkMVP.Command
{
    /// <summary>
    /// Bite's own command: runs Method while it is enabled.
    /// </summary>
    public class DelegateCommand : ObservableObject, ICommand
    {
        private bool _enabled = true;

        public bool Enabled {
            get { return _enabled; }
            set { SetField( ref _enabled, value, "Enabled" ); }
        }

        public Action Method { get; set; }

        public void Execute()
        {
            if( Enabled && Method != null )
                Method();
        }
    }
}

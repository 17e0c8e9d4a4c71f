/*
 * Holds the create, delete, cancel, save and copy commands of a CRUD view and switches their
 * Enabled flags between two states. Each property setter raises a change notification through
 * SetField, and the two state setters then call SetFlags. So the flags change only when a state
 * property is assigned: a command assigned later keeps its own Enabled value until the next such
 * assignment.
 */
using Bite.FrameworkMVP.Command;
using Bite.FrameworkMVP.MVP;

namespace Bite.FrameworkMVP.CRUD
{
    public class CRUDActions : ObservableObject
    {
        #region Members
        private ICommand _createCommand;
        private ICommand _deleteCommand;
        private ICommand _cancelCommand;
        private ICommand _saveCommand;
        private ICommand _copyCommand;
        /// <summary>
        /// True while records are being browsed, false while one is being edited; it starts out
        /// false.
        /// </summary>
        private bool _isInNormalState;
        #endregion Members

        #region Properties
        
        public ICommand CreateCommand {
            get { return _createCommand; }
            set { SetField(ref _createCommand,  value, "CreateCommand"); }
        }

        public ICommand DeleteCommand {
            get { return _deleteCommand; }
            set { SetField(ref _deleteCommand,  value, "DeleteCommand"); }
        }

        public ICommand CancelCommand {
            get { return _cancelCommand; }
            set { SetField(ref _cancelCommand,  value, "CancelCommand"); }
        }

        public ICommand SaveCommand {
            get { return _saveCommand; }
            set { SetField(ref _saveCommand,  value, "SaveCommand"); }
        }

        public ICommand CopyCommand {
            get { return _copyCommand; }
            set { SetField(ref _copyCommand,  value, "CopyCommand"); }
        }

  

        public bool IsInNormalState {
            get { return _isInNormalState; }
            set {
                SetField( ref _isInNormalState, value, "IsInNormalState" );
                SetFlags();
            }
        }

        /// <summary>
        /// Starts true; CRUDPresenter sets it to false when the user's rights value for the
        /// function is exactly 1.
        /// </summary>
        private bool _isWriteEnabled = true;
        public bool IsWriteEnabled
        {
            get { return _isWriteEnabled; }
            set
            {
                this.SetField(ref _isWriteEnabled, value, "IsWriteEnabled");
                this.SetFlags();
            }
        }

        #endregion Properties

        /// <summary>
        /// Browsing enables Create, Delete and Copy and disables Cancel and Save; editing does the
        /// reverse. Commands that are still null are skipped, so calling this before the commands
        /// are assigned does no harm.
        /// </summary>
        private void SetFlags()
        {
            if(! IsInNormalState ) {
                if( CreateCommand != null ) CreateCommand.Enabled = false;
                if( DeleteCommand != null ) DeleteCommand.Enabled = false;
                if( CopyCommand != null ) CopyCommand.Enabled = false;
                if( CancelCommand != null ) CancelCommand.Enabled = true;
                if( SaveCommand != null ) SaveCommand.Enabled = true;
            } else {
                if( _createCommand != null ) _createCommand.Enabled = true;
                if( DeleteCommand != null ) DeleteCommand.Enabled = true;
                if( CopyCommand != null ) CopyCommand.Enabled = true;
                if( CancelCommand != null ) CancelCommand.Enabled = false;
                if( SaveCommand != null ) SaveCommand.Enabled = false;
            }

        }
    }
}

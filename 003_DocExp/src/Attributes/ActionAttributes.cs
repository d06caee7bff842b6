/*
 * Attribute carrying an action's name, default flag and applicable group types, the same settings
 * ActionType holds apart from the implementing Type.
 */
using System;

namespace DocExp.Attributes
{
    public class ActionAttributes : Attribute
    {
        private string _ActionName;

        public string ActionName
        {
            get { return _ActionName; }
            set { _ActionName = value; }
        }

        private bool _IsDefaultAction;

        public bool IsDefaultAction
        {
            get { return _IsDefaultAction; }
            set { _IsDefaultAction = value; }
        }

        /// <summary>
        /// Stays null unless the attribute usage sets it.
        /// </summary>
        private DocExp.Enums.GroupTypes[] _ActionsGroupTypes;

        public DocExp.Enums.GroupTypes[]  ActionsGroupTypes
        {
            get { return _ActionsGroupTypes; }
            set { _ActionsGroupTypes = value; }
        }


    }
}

/*
 * Holds one action's display name, the Type that implements it, whether it is the default action,
 * and the group types it applies to, as a plain data holder with no behaviour.
 */
using System;
using System.Collections.Generic;

namespace DocExp
{
    public class ActionType
    {

        private string _ActionName;

        public string ActionName
        {
            get { return _ActionName; }
            set { _ActionName = value; }
        }

        private Type _Action;

        public Type Action
        {
            get { return _Action; }
            set { _Action = value; }
        }

        private bool _IsDefaultAction;

        public bool IsDefaultAction
        {
            get { return _IsDefaultAction; }
            set { _IsDefaultAction = value; }
        }

        /// <summary>
        /// Starts as an empty list, and the constructor does not touch it, so callers add group
        /// types afterwards or replace the whole list through the setter.
        /// </summary>
        private List<DocExp.Enums.GroupTypes> _ActionsGroupTypes = new List<Enums.GroupTypes>();

        public List<DocExp.Enums.GroupTypes> ActionsGroupTypes
        {
            get { return _ActionsGroupTypes; }
            set { _ActionsGroupTypes = value; }
        }

		public ActionType(string parActionName, Type parAction, bool parIsDefaultAction)
		{
			this._ActionName = parActionName;
			this._Action = parAction;
			this._IsDefaultAction = parIsDefaultAction;
		}

    }
}

using System;
using System.Collections;


namespace Norsarex.PanelBar.Core
{
	/// Represents a collection of group objects.
	public class Groups : IEnumerable
	{
		// data members
		private object userData = null;
		private ArrayList groups = null;

		// adds a group object at the last index
		// allows adding when in design-mode
		internal void AddInternal(Group group)
		{
			// Inserting at Count appends the group, with no bounds check and no new Group created.
			groups.Insert(groups.Count, group);
		}

		// returns the index of the element whose caption, identifier or it's index
		// represented in string form is equal to the supplied string
		internal int IndexOf(string key)
		{
			// The search runs in three passes, and priority goes to captions, then identifiers,
			// then the index as text. For example, the key "2" returns the first group captioned
			// "2" even if a different group sits at index 2. Within each pass, the first match
			// wins when values are duplicated.
			int count = Count;
			for (int i = 0; i < count; i++)
			{
				if (key == this[i].Caption)
					return i;
			}
			for (int i = 0; i < count; i++)
			{
				if (key == this[i].ID)
					return i;
			}
			for (int i = 0; i < count; i++)
			{
				if (key == i.ToString())
					return i;
			}
			return -1;
		}

        // constructor
        public Groups()
        {
            groups = new ArrayList();
        }

        #region Interface

        #region Properties

        /// Returns/sets the user data of the groups collection.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Returns/sets the user data of the groups collection.")]
        public virtual object UserData
        {
            get
            {
                return userData;
            }
            set
            {
                userData = value;
            }
        }

        /// Returns the group object at the specified index.
        [System.ComponentModel.Description("Returns the group object at the specified index.")]
        public virtual Group this[int index]
        {
            get
            {
                // Out-of-range indexes throw a plain System.Exception, not
                // ArgumentOutOfRangeException.
                if (index < 0 || index >= Count)
                    throw new System.Exception("Index out of bounds");
                return groups[index] as Group;
            }
        }

        /// Returns the group object at the specified index.
        [System.ComponentModel.Description("Returns the group object at the specified index.")]
        public virtual Group this[string index]
        {
            get
            {
                // The string key is resolved with IndexOf's caption, identifier, then index-text
                // priority.
                int position = IndexOf(index);
                if (position == -1)
                    throw new System.Exception("Element not found");
                return this[position];
            }
        }

        /// Returns the number of group objects in the collection.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Returns the number of group objects in the collection.")]
        public virtual int Count
        {
            get
            {
                return groups.Count;
            }
        }

        #endregion

        #region Methods

        /// Returns the enumerator object for the groups collection.
        [System.ComponentModel.Description("Returns the enumerator object for the groups collection.")]
        public virtual IEnumerator GetEnumerator()
        {
            return groups.GetEnumerator();
        }

        /// Adds a group object at the specified index.
        [System.ComponentModel.Description("Adds a group object at the specified index.")]
        public virtual Group Add(int index)
        {
            // Count itself is allowed, which appends. Anything above it, or any negative index,
            // throws.
            if (index < 0 || index > Count)
                throw new System.Exception("Index out of bounds");
            Group group = new Group();
            groups.Insert(index, group);
            return group;
        }

        /// Adds a group object at the last index.
        [System.ComponentModel.Description("Adds a group object at the last index.")]
        public virtual Group Add()
        {
            // Appends a new group at the end of the collection.
            return Add(Count);
        }

        /// Removes a group object at the specified index.
        [System.ComponentModel.Description("Removes a group object at the specified index.")]
        public virtual void Remove(int index)
        {
            if (index < 0 || index >= Count)
                throw new System.Exception("Index out of bounds");
            groups.RemoveAt(index);
        }

        /// Removes a group object at the specified index.
        [System.ComponentModel.Description("Removes a group object at the specified index.")]
        public virtual void Remove(string index)
        {
            int position = IndexOf(index);
            if (position == -1)
                throw new System.Exception("Element not found");
            // Removes the first group that IndexOf matches, so only one group is removed even if
            // several share the key.
            Remove(position);
        }

        /// Removes all group objects from the collection.
        [System.ComponentModel.Description("Removes all group objects from the collection.")]
        public virtual void Clear()
        {
            groups.Clear();
        }

        #endregion

        #endregion
	}
}

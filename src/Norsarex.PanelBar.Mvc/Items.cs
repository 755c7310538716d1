using System;
using System.Collections;


namespace Norsarex.PanelBar.Mvc
{
	/// Represents a collection of item objects.
	internal class Items : IEnumerable
	{
		// data members
		private object userData = null;
		private ArrayList items = null;

		// adds a item object at the last index
		// allows adding when in design-mode
		internal void Append(Item item)
		{
			// Inserting at Count appends the item, with no bounds check and no new Item created.
			items.Insert(items.Count, item);
		}

		// returns the index of the element whose caption, identifier or it's index
		// represented in string form is equal to the supplied string
		internal int IndexOf(string key)
		{
			// The search runs in three passes, and priority goes to captions, then identifiers,
			// then the index as text. For example, the key "2" returns the first item captioned
			// "2" even if a different item sits at index 2. Within each pass, the first match wins
			// when values are duplicated.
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
        public Items()
        {
            items = new ArrayList();
        }

        #region Interface

        #region Properties

        /// Returns/sets the user data of the items collection.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Returns/sets the user data of the items collection.")]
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

        /// Returns the item object at the specified index.
        [System.ComponentModel.Description("Returns the item object at the specified index.")]
        public virtual Item this[int index]
        {
            get
            {
                // Out-of-range indexes throw a plain System.Exception, not
                // ArgumentOutOfRangeException.
                if (index < 0 || index >= Count)
                    throw new System.Exception("Index out of bounds");
                return items[index] as Item;
            }
        }

        /// Returns the item object at the specified index.
        [System.ComponentModel.Description("Returns the item object at the specified index.")]
        public virtual Item this[string index]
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

        /// Returns the number of item objects in the collection.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Returns the number of item objects in the collection.")]
        public virtual int Count
        {
            get
            {
                return items.Count;
            }
        }

        #endregion

        #region Methods

        /// Returns the enumerator object for the items collection.
        [System.ComponentModel.Description("Returns the enumerator object for the items collection.")]
        public virtual IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// Adds an item object at the specified index.
        [System.ComponentModel.Description("Adds an item object at the specified index.")]
        public virtual Item Add(int index)
        {
            // Count itself is allowed, which appends. Anything above it, or any negative index,
            // throws.
            if (index < 0 || index > Count)
                throw new System.Exception("Index out of bounds");
            Item item = new Item();
            items.Insert(index, item);
            return item;
        }

        /// Adds an item object at the last index.
        [System.ComponentModel.Description("Adds an item object at the last index.")]
        public virtual Item Add()
        {
            // Appends a new item at the end of the collection.
            return Add(Count);
        }

        /// Removes an item object at the specified index.
        [System.ComponentModel.Description("Removes an item object at the specified index.")]
        public virtual void Remove(int index)
        {
            if (index < 0 || index >= Count)
                throw new System.Exception("Index out of bounds");
            items.RemoveAt(index);
        }

        /// Removes an item object at the specified index.
        [System.ComponentModel.Description("Removes an item object at the specified index.")]
        public virtual void Remove(string index)
        {
            int position = IndexOf(index);
            if (position == -1)
                throw new System.Exception("Element not found");
            // Removes the first item that IndexOf matches, so only one item is removed even if
            // several share the key.
            Remove(position);
        }

        /// Removes all item objects from the collection.
        [System.ComponentModel.Description("Removes all item objects from the collection.")]
        public virtual void Clear()
        {
            items.Clear();
        }

        #endregion

        #endregion
	}
}

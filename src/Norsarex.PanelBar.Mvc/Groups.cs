using System;
using System.Web;
using System.Xml.Serialization;
using System.Collections;
using System.ComponentModel;


namespace Norsarex.PanelBar.Mvc
{
	internal class Groups :IEnumerable
	{
		private object userData = null;
		private ArrayList groups = null;

		internal void Append(Group group) {
			groups.Insert(groups.Count, group);
		}

		/// <summary>
		/// The key is matched first against captions, then against IDs, then against the position
		/// written as a decimal string. A group whose caption is "2" therefore wins over the group
		/// at index 2, and the first match in each pass is the one returned.
		/// </summary>
		internal int IndexOf(string key) {
			int i, count;
    
			count = Count;
			for (i=0 ; i<count ; i++) 
				if (key == this[i].Caption)
					return i;

			for (i=0 ; i<count ; i++) 
				if (key == this[i].ID)
					return i;
	
			for (i=0 ; i<count ; i++) {
				if (key == i.ToString())
					return i;
			}

			return -1;
		}
			
		/// <summary>
		/// Constructor
		/// </summary>
		public Groups() {
			groups = new ArrayList();
		}

		/// <summary>
		/// Returns/sets the user data of the groups collection.
		/// </summary>
		[Description("Returns/sets the user data of the groups collection.")]
		[Browsable(false)]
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

		/// <summary>
		/// Returns the group object at the specified index.
		/// </summary>
		[Description("Returns the group object at the specified index.")]
		public virtual Group this[int index] {
			get {
				if ((index < 0) || (index >= Count)) 
					throw (new Exception("Index out of bounds"));

				return (Group)groups[index];
			}
		}

		/// <summary>
		/// Returns the group object at the specified index.
		/// </summary>
		[Description("Returns the group object at the specified index.")]
		public virtual Group this[string index] {
			get {
				int position = IndexOf(index);
				if (position == -1) 
					throw (new Exception("Element not found"));

				return (this[position]);
			}
		}

		/// <summary>
		/// Returns the number of group objects in the collection.
		/// </summary>
		[Description("Returns the number of group objects in the collection.")]
		[Browsable(false)]
		public virtual int Count
		{
			get
			{
				return groups.Count;
			}
		}

		/// <summary>
		/// Returns the enumerator object for the groups collection.
		/// </summary>
		[Description("Returns the enumerator object for the groups collection.")]
		public virtual IEnumerator GetEnumerator()
		{
			return groups.GetEnumerator();
		}


		/// <summary>
		/// Adds a group object at the specified index.
		/// </summary>
		[Description("Adds a group object at the specified index.")]
		public virtual Group Add(int index) {
			Group group;
    
			// Count itself is a valid index here, meaning append, unlike the indexer and Remove,
			// which require an index below Count.
			if ((index < 0) || (index > Count)) 
				throw (new Exception("Index out of bounds"));

			group = new Group();
			groups.Insert(index, group);

			return group;
		}


		/// <summary>
		/// Adds a group object at the last index.
		/// </summary>
		[Description("Adds a group object at the last index.")]
		public virtual Group Add() {
			return Add(Count);
		}

		/// <summary>
		/// Removes a group object at the specified index.
		/// </summary>
		[Description("Removes a group object at the specified index.")]
		public virtual void Remove(int index) {
			if ((index < 0) || (index >= Count)) 
				throw (new Exception("Index out of bounds"));

			groups.RemoveAt(index);
		}

		/// <summary>
		/// Removes a group object at the specified index.
		/// </summary>
		[Description("Removes a group object at the specified index.")]
		public virtual void Remove(string index) {
			int position = IndexOf(index);
			if (position == -1) 
				throw (new Exception("Element not found"));

			Remove(position);
		}

		/// <summary>
		/// Removes all group objects from the collection.
		/// </summary>
		[Description("Removes all group objects from the collection.")]
		public virtual void Clear() {
			groups.Clear();
		}
	}

}

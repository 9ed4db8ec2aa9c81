using System;
using System.Collections;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// The items of a ButtonBarGroup, in display order.
	/// </summary>
	public class ButtonBarItemCollection : CollectionBase
	{
		private ButtonBarGroup group;

		internal ButtonBarItemCollection(ButtonBarGroup group)
		{
			this.group = group;
		}

		internal ButtonBarGroup GetGroup()
		{
			return this.group;
		}

		public ButtonBarItem this[int index]
		{
			get { return (ButtonBarItem)this.InnerList[index]; }
		}

		public ButtonBarItem this[string key]
		{
			get
			{
				foreach (ButtonBarItem item in this.InnerList)
				{
					// The first item with an equal key wins. Keys are case-sensitive, and an empty
					// key finds the first item that has none.
					if (item.Key == key)
						return item;
				}
				return null;
			}
		}

		public int Add(ButtonBarItem item)
		{
			return this.List.Add(item);
		}

		public ButtonBarItem Add(string text, int imageIndex)
		{
			ButtonBarItem item = new ButtonBarItem(text, imageIndex);
			this.List.Add(item);
			return item;
		}

		public void AddRange(ButtonBarItem[] items)
		{
			foreach (ButtonBarItem item in items)
				this.List.Add(item);
		}

		public void Insert(int index, ButtonBarItem item)
		{
			this.List.Insert(index, item);
		}

		public void Remove(ButtonBarItem item)
		{
			this.List.Remove(item);
		}

		public bool Contains(ButtonBarItem item)
		{
			return this.List.Contains(item);
		}

		public int IndexOf(ButtonBarItem item)
		{
			return this.List.IndexOf(item);
		}

		/// <summary>
		/// Takes an item out of its collection, which may be this one, and puts it at an index of
		/// this one, keeping its selection.
		/// </summary>
		internal void Move(ButtonBarItem item, int index)
		{
			// Works on InnerList, so the On*Complete hooks never run: the item is not released,
			// keeps its selection, and no relayout is asked for here.
			ButtonBarItemCollection from = item.ownerCollection;
			from.InnerList.Remove(item);
			from.Renumber();
			// The index counts positions after the removal. Moving within this collection to the
			// old Count lands at the end.
			if (index > this.InnerList.Count)
				index = this.InnerList.Count;
			this.InnerList.Insert(index, item);
			item.ownerCollection = this;
			this.Renumber();
		}

		private void Renumber()
		{
			for (int i = 0; i < this.InnerList.Count; i++)
				((ButtonBarItem)this.InnerList[i]).displayIndex = i;
		}

		private void Relayout()
		{
			if (this.group.ButtonBar != null)
				this.group.ButtonBar.ResetLayout();
		}

		protected override void OnValidate(object value)
		{
			base.OnValidate(value);
			// The base check rejects null; this rejects any other type.
			if (!(value is ButtonBarItem))
				throw new ArgumentException();
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ButtonBarItem)value).ownerCollection = this;
			this.Renumber();
			this.Relayout();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			this.Released((ButtonBarItem)value);
			this.Renumber();
			this.Relayout();
		}

		protected override void OnClear()
		{
			// Runs before the list is emptied, while the items can still be reached.
			foreach (ButtonBarItem item in this.InnerList)
				this.Released(item);
		}

		protected override void OnClearComplete()
		{
			// No Renumber is needed because the list is now empty.
			this.Relayout();
		}

		private void Released(ButtonBarItem item)
		{
			if (this.group.ButtonBar != null)
				this.group.ButtonBar.ForgetItem(item);
			item.ownerCollection = null;
			item.displayIndex = -1;
		}
	}
}

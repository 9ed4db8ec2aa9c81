using System;
using System.Collections;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// The groups of a ButtonBar, in display order.
	/// </summary>
	public class ButtonBarGroupCollection : CollectionBase
	{
		private ButtonBar owner;

		internal ButtonBarGroupCollection(ButtonBar owner)
		{
			this.owner = owner;
		}

		internal ButtonBar GetButtonBar()
		{
			return this.owner;
		}

		public ButtonBarGroup this[int index]
		{
			get { return (ButtonBarGroup)this.InnerList[index]; }
		}

		public ButtonBarGroup this[string key]
		{
			get
			{
				foreach (ButtonBarGroup group in this.InnerList)
				{
					// The comparison is ordinal and case-sensitive. With duplicate keys the first
					// group wins; with no match the result is null.
					if (group.Key == key)
						return group;
				}
				return null;
			}
		}

		public int Add(ButtonBarGroup group)
		{
			return this.List.Add(group);
		}

		public ButtonBarGroup Add(string text)
		{
			ButtonBarGroup group = new ButtonBarGroup(text);
			this.List.Add(group);
			return group;
		}

		public void AddRange(ButtonBarGroup[] groups)
		{
			foreach (ButtonBarGroup group in groups)
				this.List.Add(group);
		}

		public void Insert(int index, ButtonBarGroup group)
		{
			this.List.Insert(index, group);
		}

		public void Remove(ButtonBarGroup group)
		{
			this.List.Remove(group);
		}

		public bool Contains(ButtonBarGroup group)
		{
			return this.List.Contains(group);
		}

		public int IndexOf(ButtonBarGroup group)
		{
			return this.List.IndexOf(group);
		}

		/// <summary>
		/// Moves a group to a new index without removing it from the ButtonBar.
		/// </summary>
		internal void Move(ButtonBarGroup group, int index)
		{
			// InnerList bypasses the insert and remove hooks, so the group keeps its owner,
			// selection and container control. An index past the end after the removal goes to the
			// end.
			this.InnerList.Remove(group);
			if (index > this.InnerList.Count)
				index = this.InnerList.Count;
			this.InnerList.Insert(index, group);
			this.Renumber();
			this.owner.ResetLayout();
		}

		private void Renumber()
		{
			for (int i = 0; i < this.InnerList.Count; i++)
				((ButtonBarGroup)this.InnerList[i]).displayIndex = i;
		}

		protected override void OnValidate(object value)
		{
			base.OnValidate(value);
			if (!(value is ButtonBarGroup))
				throw new ArgumentException();
		}

		protected override void OnInsertComplete(int index, object value)
		{
			ButtonBarGroup group = (ButtonBarGroup)value;
			group.ownerCollection = this;
			// Renumbering after every change keeps displayIndex equal to the position, which the
			// drop marks use as an index.
			this.Renumber();
			if (group.Container)
				this.owner.UpdateContainerControl(group);
			// The first visible group added to a bar with no selection becomes selected.
			if (this.owner.SelectedGroup == null && group.Visible)
				this.owner.SelectedGroup = group;
			this.owner.OnGroupAdded(new GroupEventArgs(group));
			this.owner.ResetLayout();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			ButtonBarGroup group = (ButtonBarGroup)value;
			this.Released(group);
			this.Renumber();
			this.owner.OnGroupRemoved(new GroupEventArgs(group));
			this.owner.ResetLayout();
		}

		protected override void OnClear()
		{
			// Unlinked first, so a removed selected group finds no other group to pass to.
			foreach (ButtonBarGroup group in this.InnerList)
				group.ownerCollection = null;
			// Clear runs no OnRemoveComplete, so each group is released here and no GroupRemoved
			// is raised for it.
			foreach (ButtonBarGroup group in this.InnerList)
				this.Released(group);
		}

		protected override void OnClearComplete()
		{
			this.owner.ResetLayout();
		}

		/// <summary>
		/// Unlinks a group that left the collection; a selected group passes the selection on.
		/// </summary>
		private void Released(ButtonBarGroup group)
		{
			group.ownerCollection = null;
			group.displayIndex = -1;
			if (group.ContainerControl != null)
			{
				// The control is unlinked from the group on both sides before it is disposed.
				ButtonBarContainerControl container = group.ContainerControl;
				group.ContainerControl = null;
				container.group = null;
				container.Dispose();
			}
			this.owner.ForgetGroup(group);
		}
	}
}

using System;
using System.Data;

namespace PSP_SAVEDATA_BANK {
	
	/// <summary>
	/// Base wrapper over one DataRow; every property reads or writes a named column, so column
	/// names must match the table schema exactly.
	/// </summary>
	public class BaseInfo {
		protected DataRow row;

		protected BaseInfo(DataRow row) {
			this.row = row;
		}

		protected BaseInfo() {
		}

		protected object GetData(string columnName) {
			return this.row[columnName];
		}

		protected void SetData(string columnName, object data) {
			// Only an Unchanged row is put into edit mode; Added or Modified rows are written
			// directly. Writing to a Deleted row is refused.
			if (this.row.RowState == DataRowState.Unchanged) {
				this.row.BeginEdit();
			} else if (this.row.RowState == DataRowState.Deleted) {
				throw new ApplicationException("data set error!!");
			}
			this.row[columnName] = data;
		}

		public void Update() {
			this.row.EndEdit();
		}

		public void Insert() {
			// Adding an already attached row would throw, so only a Detached row is added to its
			// table.
			if (this.row.RowState == DataRowState.Detached) {
				this.row.Table.Rows.Add(this.row);
			}
		}

		public virtual void Delete() {
			this.row.Delete();
		}

		/// <summary>
		/// Save changes made to the row since this method
		/// or AcceptChanges method was called.
		/// </summary>
		public virtual void Commit() {
			// Accepts only this row; other rows of the table keep their pending state.
			this.row.AcceptChanges();
		}

		/// <summary>
		/// Save changes made in all datarow.
		/// </summary>
		public void AllCommit() {
			this.row.Table.AcceptChanges();
		}

		/// <summary>
		/// Rolls back all changes made to this row since this method
		/// or AcceptChanges method was called.
		/// </summary>
		public void Cancel() {
			this.row.RejectChanges();
		}

		/// <summary>
		/// Rolls back all changes made to table rows.
		/// </summary>
		public void AllCancel() {
			// Discards pending changes in every row of the table, including rows added through
			// other wrappers.
			this.row.Table.RejectChanges();
		}
	}
}

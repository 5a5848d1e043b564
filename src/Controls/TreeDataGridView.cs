/*
 * A DataGridView that shows trips and their chapters as a two-level tree, all held in one
 * DataTable. Trip rows are told apart from chapter rows by an empty ParentRow, and a trip's
 * chapters share its GroupNo and follow it in order. SetData fills the table from CardData,
 * skipping chapters whose movie file is missing. Painting, clicks and arrow keys collapse or
 * expand a trip by hiding its chapter rows. Checking a trip pushes its state to its chapters, and
 * checking a chapter recomputes the trip's three-state value; both raise CheckedChanged, and the
 * Get methods read the checked chapter rows back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;

using DataLibrary;
using DataLibrary.Db.Types;

namespace SportsDriveRecorder.Controls
{
	using Properties;

	public class TreeDataGridView : DataGridView
	{
		/// <summary>
		/// Value of the trip checkbox cell; Unknown is its indeterminate state, meaning the trip's
		/// chapters are partly checked.
		/// </summary>
		public enum CheckStatus
		{
			Unknown = 0,
			On,
			Off,
		}

		/// <summary>
		/// Read only by SetData, so setting PlayChapter takes effect on the next SetData call.
		/// </summary>
		private ChapterData playChapter;

		[Browsable(false)] public ChapterData PlayChapter { set { this.playChapter = value; } }

		/// <summary>
		/// Column positions in tblBackup, also used as grid column positions; this works because
		/// the four grid columns are added in the same order as the table's first four columns.
		/// </summary>
		public readonly int tripIndex;
		public readonly int chapterIndex;
		public readonly int dateIndex;
		public readonly int eventIndex;

		/// <summary>
		/// Updated only by SetData; counts only trips and chapters whose movie file existed.
		/// </summary>
		private int tripCount;
		[Browsable(false)] public int TripCount { get { return this.tripCount; } }

		private int chapterCount;
		[Browsable(false)] public int ChapterCount { get { return this.chapterCount; } }

		private bool eventVisible = true;
		[Browsable(false)] public bool EventVisible
		{
			get { return this.eventVisible; }
			set
			{
				this.eventVisible = value;
				this.eventDataGridViewTextBoxColumn.Visible = value;
			}
		}

		#region 以下、デザイナ用

		#region 定義

		private System.ComponentModel.IContainer components;
		private System.Data.DataSet dataSet;
		/// <summary>
		/// One row per trip followed by one row per chapter of that trip, in that order.
		/// </summary>
		private System.Data.DataTable tblBackup;
		private System.Data.DataColumn colTrip;
		private System.Data.DataColumn colChapter;
		private System.Data.DataColumn colDate;
		private System.Data.DataColumn colEvent;
		/// <summary>
		/// Trip number shared by a trip row and all its chapter rows; a change of value marks the
		/// start of the next group.
		/// </summary>
		private System.Data.DataColumn colGroupNo;
		/// <summary>
		/// Holds the trip's DataRow on chapter rows and DBNull on trip rows.
		/// </summary>
		private System.Data.DataColumn colParentRow;
		/// <summary>
		/// Last painted position of the expand icon, read back by OnMouseDown for hit testing.
		/// </summary>
		private System.Data.DataColumn colExpandRect;
		private System.Data.DataColumn colIsExpand;
		private System.Data.DataColumn colChapterData;
		private System.Data.DataColumn colFileSize;
		private System.Windows.Forms.DataGridViewCheckBoxColumn tripDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn chapterDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dateDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn eventDataGridViewTextBoxColumn;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TreeDataGridView()
		{
			this.InitializeComponent();

			// Double buffering reduces flicker from the custom cell painting in OnCellPainting.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// Only the trip column is three-state, and its values are CheckStatus members rather
			// than bool or CheckState; the chapter column stays a plain bool.
			this.tripDataGridViewCheckBoxColumn.ThreeState = true;
			this.tripDataGridViewCheckBoxColumn.TrueValue = CheckStatus.On;
			this.tripDataGridViewCheckBoxColumn.FalseValue = CheckStatus.Off;
			this.tripDataGridViewCheckBoxColumn.IndeterminateValue = CheckStatus.Unknown;
			this.tripDataGridViewCheckBoxColumn.ValueType = typeof(CheckStatus);

			this.tripIndex = this.tblBackup.Columns.IndexOf(this.colTrip);
			this.chapterIndex = this.tblBackup.Columns.IndexOf(this.colChapter);
			this.dateIndex = this.tblBackup.Columns.IndexOf(this.colDate);
			this.eventIndex = this.tblBackup.Columns.IndexOf(this.colEvent);
			this.Columns[this.dateIndex].ReadOnly = true;
			this.Columns[this.eventIndex].ReadOnly = true;
			// With sorting off, grid row order stays equal to table row order, which IsTrip,
			// ChangeExpand and OnCellValueChanged depend on when they index Rows by table position
			// or walk forward from a trip row.
			foreach (DataGridViewColumn col in this.Columns) {
				col.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
		}

		/// <summary>
		/// チェック状態変更イベント
		/// </summary>
		[Browsable(true), System.ComponentModel.Category("QTENカスタム"), Description("トリップまたはチャプターのチェックが変更された時に発生します。")]
		public event EventHandler CheckedChanged;

		/// <summary>
		/// チェック状態変更イベントの通知
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCheckedChanged(EventArgs e)
		{
			if (this.CheckedChanged != null) this.CheckedChanged(this, e);
		}

		/// <summary>
		/// セルペイント
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);

			// Header cells have negative indexes and are left to the base painting.
			if (0 <= e.ColumnIndex && 0 <= e.RowIndex && e.RowIndex != this.NewRowIndex) {
				var rowView = ((DataRowView)this.Rows[e.RowIndex].DataBoundItem);
				var prevRowView = e.RowIndex > 0 ? ((DataRowView)this.Rows[e.RowIndex - 1].DataBoundItem) : null;

				// A row whose GroupNo differs from the row above, or the first row, is treated as
				// a trip row.
				if ((e.RowIndex == 0) || !prevRowView.Row[this.colGroupNo].Equals(rowView.Row[this.colGroupNo])) {
					if (e.ColumnIndex == this.tripIndex) {
						//チェックボックス・アイコン描画
						e.Paint(e.ClipBounds, DataGridViewPaintParts.All);

						// The 9x9 icon sits 5 pixels from the cell's left edge and is centred
						// vertically.
						var iStartX = e.CellBounds.X + 5;
						var iStartY = e.CellBounds.Y + e.CellBounds.Height / 2 - 4;
						var rect = new Rectangle(iStartX, iStartY, 9, 9);

						// Only trip rows hold a bool in IsExpand, so chapter rows get no icon.
						if (this.CastAs(rowView.Row[this.colIsExpand], out bool isExpand)) {
							if (isExpand) {
								e.Graphics.DrawImage(Resources.treeview_open, rect);
							}
							else {
								e.Graphics.DrawImage(Resources.treeview_close, rect);
							}
						}
						// The row is written only when the position changes, which avoids a row
						// change on every paint.
						if (!rect.Equals(rowView.Row[this.colExpandRect])) {
							rowView.Row[this.colExpandRect] = rect;
						}

						e.Handled = true;
					}
					else if (e.ColumnIndex == this.chapterIndex) {
						//チェックボックス描画
						var paint = e.PaintParts & ~DataGridViewPaintParts.ContentBackground;
						e.Paint(e.ClipBounds, paint);

						//選択描画
						var selected = ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected);
						e.PaintBackground(e.CellBounds, selected);

						e.Handled = true;
					}
				}
				else {
					if (e.ColumnIndex == this.tripIndex) {
						// Same treatment as above, so the trip checkbox does not appear on chapter
						// rows.
						var paint = e.PaintParts & ~DataGridViewPaintParts.ContentBackground;
						e.Paint(e.ClipBounds, paint);

						//選択描画
						var selected = ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected);
						e.PaintBackground(e.CellBounds, selected);

						e.Handled = true;
					}
					else if (e.ColumnIndex == this.chapterIndex) {
						//全描画
						e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// CurrentCellの変更通知
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
		{
			base.OnCurrentCellDirtyStateChanged(e);

			var address = this.CurrentCellAddress;

			// A checkbox click is committed at once so OnCellValueChanged runs on the click
			// itself. Edits to the checkbox that does not belong to the row kind are cancelled, so
			// those boxes do nothing.
			if (this.IsCurrentCellDirty) {
				if ((address.X == this.tripIndex && IsTrip(address.Y)) ||
					(address.X == this.chapterIndex && !IsTrip(address.Y))) {
					this.CommitEdit(DataGridViewDataErrorContexts.Commit);
					this.EndEdit();
				}
				else {
					this.CancelEdit();
				}
			}
		}

		/// <summary>
		/// 値変更通知
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			base.OnCellValueChanged(e);

			if (e.ColumnIndex < 0 || e.RowIndex < 0) return;

			var rowView = (DataRowView)this.Rows[e.RowIndex].DataBoundItem;

			if (e.ColumnIndex == this.tripIndex && IsTrip(e.RowIndex)) {
				//トリップ
				CheckStatus checkStatus;
				this.CastAs(rowView.Row[this.colTrip], out checkStatus);
				if (checkStatus == CheckStatus.Unknown) {
					rowView.Row[this.colTrip] = CheckStatus.Off;
					checkStatus = CheckStatus.Off;
				}

				int tripNo;
				this.CastAs(rowView.Row[this.colGroupNo], out tripNo);
				// Walks forward while GroupNo matches. For example, a trip in group 2 with three
				// chapters sets the next three rows and stops at the first row of group 3.
				for (var index = e.RowIndex + 1; index < this.Rows.Count; index++) {
					var chapterView = (DataRowView)this.Rows[index].DataBoundItem;
					int chapterNo;
					this.CastAs(chapterView.Row[this.colGroupNo], out chapterNo);
					if (tripNo != chapterNo)
						break;
					chapterView.Row[this.colChapter] = (checkStatus == CheckStatus.On);
				}
				// Reached for each committed trip click and for each cell set by CheckOnAll or
				// CheckOffAll.
				this.OnCheckedChanged(new EventArgs());
			}
			else if (e.ColumnIndex == this.chapterIndex && !IsTrip(e.RowIndex)) {
				//ファイル
				DataRow parent;
				// ParentRow holds the trip's DataRow, and its table index is also its grid index
				// because row order is never changed.
				this.CastAs(rowView.Row[this.colParentRow], out parent);
				var index = this.tblBackup.Rows.IndexOf(parent);
				var tripView = (DataRowView)this.Rows[index].DataBoundItem;

				int tripNo;
				this.CastAs(tripView.Row[this.colGroupNo], out tripNo);

				// The trip's first chapter is the reference state, which is not necessarily the
				// clicked chapter.
				index++;
				var chapterCurView = (DataRowView)this.Rows[index].DataBoundItem;
				bool currentCheck;
				this.CastAs(chapterCurView.Row[this.colChapter], out currentCheck);

				// For example, chapters true, true give On and false, false give Off, while true,
				// false, true stops at the second chapter with Unknown.
				var status = (currentCheck ? CheckStatus.On : CheckStatus.Off);
				index++;
				for (; index < this.Rows.Count; index++) {
					var cView = (DataRowView)this.Rows[index].DataBoundItem;
					int cNo;
					this.CastAs(cView.Row[this.colGroupNo], out cNo);
					if (tripNo != cNo)
						break;
					bool check;
					this.CastAs(cView.Row[this.colChapter], out check);
					if (currentCheck != check) {
						status = CheckStatus.Unknown;
						break;
					}
				}
				tripView.Row[this.colTrip] = status;

				this.OnCheckedChanged(new EventArgs());
			}
		}

		/// <summary>
		/// クリック時の処理
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Only rows holding a painted ExpandRect can toggle, and the strict comparisons
			// exclude the rectangle's edge pixels.
			var info = this.HitTest(e.X, e.Y);
			if (info.Type == DataGridViewHitTestType.Cell) {
				var rowView = (DataRowView)this.Rows[info.RowIndex].DataBoundItem;
				Rectangle rect;
				if (this.CastAs(rowView.Row[this.colExpandRect], out rect)) {
					if (rect.X < e.X && e.X < rect.Right && rect.Y < e.Y && e.Y < rect.Bottom) {
						//●or○
						this.ChangeExpand(info.RowIndex);
					}
				}
			}
		}

		/// <summary>
		/// キー入力時の処理
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (this.CurrentRow == null) return;

			// KeyData includes modifiers, so only the plain Left and Right keys match;
			// ChangeExpand ignores chapter rows.
			switch (e.KeyData) {
				case Keys.Left: //←キー
					this.ChangeExpand(this.CurrentRow.Index, false);
					break;
				case Keys.Right: //→キー
					this.ChangeExpand(this.CurrentRow.Index, true);
					break;
			}
		}

		/// <summary>
		/// カード全体情報の設定
		/// </summary>
		/// <param name="cardData"></param>
		public void SetData(CardData cardData)
		{
			this.chapterCount = 0;
			this.tripCount = 0;

			// The table is cleared even when cardData is null, leaving an empty grid with zero
			// counts.
			this.tblBackup.Clear();

			//日付列の書式を設定
			var dateStyle = new DataGridViewCellStyle();
			dateStyle.Format = DateFormatTypeUtil.DateTimeFormatDotList[(DateFormatType)Settings.Default.iniDateFormat];
			// The format string from settings is always applied with en-US culture, whatever the
			// current culture is.
			dateStyle.FormatProvider = new System.Globalization.CultureInfo("en-US");
			this.dateDataGridViewTextBoxColumn.DefaultCellStyle = dateStyle;

			if (cardData != null) {
				int groupNo = 0;
				int chapterCount = 0;
				int expandIndex = 0;

				//イベント情報集計
				var tmpSet = new HashSet<ChapterData>();
				foreach (var mpi in cardData.MoveProtectList) {
					cardData.GetEventChapter(mpi, out var chpaterList,
								out int tripNo, out int index, out int chapterNo);
					if (chpaterList != null) {
						Array.ForEach(chpaterList.ToArray(), x => tmpSet.Add(x));
					}
				}

				//トリップ毎の情報を作成
				foreach (var tripData in cardData.TripList) {
					// Each non-null trip must have at least one chapter, since First is called on
					// its list. The whole trip is skipped when its first chapter's file is
					// missing, even if later files exist.
					if (tripData == null)
						continue;

					var beforeChapter = tripData.ChapterDataList.First();
					if (File.Exists(beforeChapter.PathMove) == false)
						continue;

					var beforeStartTime = beforeChapter.StartTime;
					var rowTrip = this.tblBackup.NewRow();
					rowTrip[this.colTrip] = CheckStatus.Off;
					rowTrip[this.colChapter] = false;
					rowTrip[this.colDate] = beforeStartTime;
					rowTrip[this.colEvent] = DBNull.Value;
					rowTrip[this.colGroupNo] = groupNo;
					rowTrip[this.colParentRow] = DBNull.Value;
					rowTrip[this.colExpandRect] = DBNull.Value;
					// Starting at true means the toggle at the end of the trip collapses it,
					// unless a chapter below turns it to false.
					rowTrip[this.colIsExpand] = true;
					rowTrip[this.colChapterData] = DBNull.Value;
					rowTrip[this.colFileSize] = DBNull.Value;
					this.tblBackup.Rows.Add(rowTrip);
					expandIndex = this.tblBackup.Rows.Count - 1;

					//チャプター毎の情報を作成
					foreach (var chd in tripData.ChapterDataList) {
						if (File.Exists(chd.PathMove) == false)
							continue;

						var startTime = chd.StartTime;
						var file = new FileInfo(chd.PathMove);

						var rowChapter = this.tblBackup.NewRow();
						rowChapter[this.colTrip] = CheckStatus.Off;
						// The playing chapter starts checked and its trip is marked collapsed, so
						// the later toggle expands it. The trip state is On or Unknown depending
						// on the size of its full chapter list, not on how many rows were added.
						rowChapter[this.colChapter] = (this.playChapter == chd);
						if (this.playChapter == chd) {
							rowTrip[this.colIsExpand] = false;
							if (tripData.ChapterDataList.Count == 1)
								rowTrip[this.colTrip] = CheckStatus.On;
							else
								rowTrip[this.colTrip] = CheckStatus.Unknown;
						}
						rowChapter[this.colDate] = startTime;
						if (tmpSet.Contains(chd)) {
							rowChapter[this.colEvent] = Resources.EVENT_YES;
							// The trip row shows the marker once any of its chapters has one.
							if (rowTrip[this.colEvent] == DBNull.Value)
								rowTrip[this.colEvent] = Resources.EVENT_YES;
						}
						else {
							rowChapter[this.colEvent] = "";
						}
						rowChapter[this.colGroupNo] = groupNo;
						// Storing the trip row itself is what IsTrip and the chapter branch of
						// OnCellValueChanged rely on.
						rowChapter[this.colParentRow] = rowTrip;
						rowChapter[this.colExpandRect] = DBNull.Value;
						rowChapter[this.colIsExpand] = DBNull.Value;
						rowChapter[this.colChapterData] = chd;
						rowChapter[this.colFileSize] = file.Length;
						this.tblBackup.Rows.Add(rowChapter);

						// Counts only chapters whose file exists.
						chapterCount++;
					}

					// Toggles the trip just added, leaving it collapsed by default or expanded
					// when it holds playChapter.
					this.ChangeExpand(expandIndex);

					groupNo++;
				}

				this.chapterCount = chapterCount;
				this.tripCount = groupNo;
			}
		}

		/// <summary>
		/// トリップのチェックを一括でオンにする
		/// </summary>
		public void CheckOnAll()
		{
			for (int i = 0; i < this.Rows.Count; i++) {
				if (IsTrip(i)) {
					// Setting the cell Value raises CellValueChanged, so OnCellValueChanged pushes
					// the state down to each trip's chapters and raises CheckedChanged.
					this[this.tripIndex, i].Value = CheckStatus.On;
				}
			}
		}

		/// <summary>
		/// トリップのチェックを一括でオフにする
		/// </summary>
		public void CheckOffAll()
		{
			for (int i = 0; i < this.Rows.Count; i++) {
				if (IsTrip(i)) {
					this[this.tripIndex, i].Value = CheckStatus.Off;
				}
			}
		}

		/// <summary>
		/// テーブルから該当データを抽出してファイルサイズに対して論理積和をとる
		/// </summary>
		/// <returns></returns>
		public long GetFileSize()
		{
			// Only chapter rows can have Chapter true, so FileSize is read only where it was set.
			// For example, checked chapters of 100 and 250 bytes give 350.
			var result =
				(from row in this.tblBackup.AsEnumerable()
				 select new { row, check_chap = row.Field<bool>(this.colChapter) } into a
				 where a.check_chap
				 select new { a, size = a.row.Field<long>(this.colFileSize) } into tmp
				 select tmp.size).ToArray().Sum();

			return result;
		}

		/// <summary>
		/// テーブルから該当データを抽出してチャプター数をとる
		/// </summary>
		/// <returns></returns>
		public int GetCheckChapterCount()
		{
			// Counts rows whose Chapter flag is true, which are chapter rows only.
			int count =
				(from row in this.tblBackup.AsEnumerable()
				 select new { row, check_chap = row.Field<bool>(this.colChapter) } into a
				 select new { a, data = a.row.Field<ChapterData>(this.colChapterData) } into b
				 where b.a.check_chap
				 select b.a.row).Count();

			return count;
		}

		/// <summary>
		/// テーブルから該当データを抽出して移動パスを取得する
		/// </summary>
		/// <returns></returns>
		public List<string> GetPathList()
		{
			// The && stops before PathMove on rows where ChapterData reads as null. Paths come
			// back in table order, which is trip order and then chapter order.
			var pathList =
				(from row in this.tblBackup.AsEnumerable()
				 select new { row, check_chap = row.Field<bool>(this.colChapter) } into a
				 select new { a, data = a.row.Field<ChapterData>(this.colChapterData) } into b
				 where b.a.check_chap && !String.IsNullOrEmpty(b.data.PathMove)
				 select b.data.PathMove).ToList();

			return pathList;
		}

		/// <summary>
		/// テーブルから該当データを抽出してMP4フルパスを取得する
		/// </summary>
		/// <returns></returns>
		public List<string> GetMP4List()
		{
			// Same selection as GetPathList, but it returns PathMp4 values.
			var pathList =
				(from row in this.tblBackup.AsEnumerable()
				 select new { row, check_chap = row.Field<bool>(this.colChapter) } into a
				 select new { a, data = a.row.Field<ChapterData>(this.colChapterData) } into b
				 where b.a.check_chap && !String.IsNullOrEmpty(b.data.PathMp4)
				 select b.data.PathMp4).ToList();

			return pathList;
		}

		/// <summary>
		/// テーブルから該当データを抽出してトリップ情報を取得する
		/// </summary>
		/// <returns></returns>
		public List<string> GetTripList()
		{
			// Keeps a row only when its own Trip column is On, its Chapter flag is true and its
			// PathMove is not empty.
			var pathList =
				(from row in this.tblBackup.AsEnumerable()
				 select new { row, check_trip = row.Field<CheckStatus>(this.colTrip) == CheckStatus.On } into a
				 select new { a, check_chap = a.row.Field<bool>(this.colChapter) } into b
				 select new { b, data = b.a.row.Field<ChapterData>(this.colChapterData) } into c
				 where c.b.a.check_trip && c.b.check_chap && !String.IsNullOrEmpty(c.data.PathMove)
				 select c.data.PathMove).ToList();

			return pathList;
		}

		#endregion

		/// <summary>
		/// 取得結果を定型返却にするラッパー
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="obj"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		private bool CastAs<T>(object obj, out T target)
		{
			// Returns false with default(T) for null, DBNull or a failed unboxing; for example, a
			// boxed int read as long throws and is swallowed. Callers that ignore the result then
			// work with 0, false, Unknown or null.
			bool ret = false;
			target = default(T);

			try {
				if (obj != null && obj != DBNull.Value) {
					target = (T)obj;
					ret = true;
				}
			}
			catch { }

			return ret;
		}

		/// <summary>
		/// 展開状況の変更(トグルスイッチ)
		/// </summary>
		/// <param name="rowIndex"></param>
		private void ChangeExpand(int rowIndex)
		{
			this.DataSource = this.dataSet;
			this.DataMember = this.tblBackup.TableName;
			var rowView = (DataRowView)this.Rows[rowIndex].DataBoundItem;
			// Chapter rows hold DBNull in IsExpand, so toggling one does nothing.
			if (this.CastAs(rowView.Row[this.colIsExpand], out bool isExpand)) {
				this.ChangeExpand(rowIndex, !isExpand);
			}
		}

		/// <summary>
		/// 展開状況の変更
		/// </summary>
		/// <param name="rowIndex"></param>
		private void ChangeExpand(int rowIndex, bool isExpand)
		{
			// Only trip rows expand or collapse, so a Left or Right key on a chapter row has no
			// effect.
			if (!IsTrip(rowIndex)) return;

			var tripView = (DataRowView)this.Rows[rowIndex].DataBoundItem;

			int tripNo;
			this.CastAs(tripView.Row[this.colGroupNo], out tripNo);

			for (int i = rowIndex + 1; i < this.Rows.Count; i++) {
				var chapterView = (DataRowView)this.Rows[i].DataBoundItem;
				int no;
				this.CastAs(chapterView.Row[this.colGroupNo], out no);
				if (tripNo != no)
					break;
				// A DataGridView cannot hide the row holding the current cell, so the current cell
				// moves to the trip's checkbox first.
				if (this.CurrentRow != null && this.CurrentRow.Index == i)
					this.CurrentCell = this[this.tripIndex, rowIndex];
				this.Rows[i].Visible = isExpand;
			}

			// Saved so painting picks the right icon and the next toggle inverts the correct
			// state.
			tripView.Row[this.colIsExpand] = isExpand;
		}

		/// <summary>
		/// 指定行がトリップかどうか
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <returns></returns>
		private bool IsTrip(int rowIndex)
		{
			var rowView = (DataRowView)this.Rows[rowIndex].DataBoundItem;
			var value = rowView.Row[this.colParentRow];
			// A null or DBNull ParentRow marks a trip row; rowIndex must be a valid grid index.
			return (value == null || value == DBNull.Value);
		}

		/// <summary>
		/// デザイナ用
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ用
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeDataGridView));
			var dateStyle = new DataGridViewCellStyle();
			this.dataSet = new System.Data.DataSet();
			this.tblBackup = new System.Data.DataTable();
			this.colTrip = new DataColumn();
			this.colChapter = new DataColumn();
			this.colDate = new DataColumn();
			this.colEvent = new DataColumn();
			this.colGroupNo = new DataColumn();
			this.colParentRow = new DataColumn();
			this.colExpandRect = new DataColumn();
			this.colIsExpand = new DataColumn();
			this.colChapterData = new DataColumn();
			this.colFileSize = new DataColumn();
			this.tripDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
			this.chapterDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
			this.dateDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.eventDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();

			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tblBackup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();

			// dataSet
			this.dataSet.DataSetName = "NewDataSet";
			this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
				this.tblBackup
			});
			// tblBackup
			this.tblBackup.Columns.AddRange(new DataColumn[] {
				this.colTrip, this.colChapter, this.colDate, this.colEvent,
				this.colGroupNo, this.colParentRow, this.colExpandRect, this.colIsExpand,
				this.colChapterData, this.colFileSize
			});
			this.tblBackup.TableName = "tblBackup";
			// colTrip
			this.colTrip.ColumnName = "Trip";
			this.colTrip.DataType = typeof(object);
			// colChapter
			this.colChapter.ColumnName = "Chapter";
			this.colChapter.DataType = typeof(System.Boolean);
			// colDate
			this.colDate.ColumnName = "Date";
			this.colDate.DataType = typeof(System.DateTime);
			// colEvent
			this.colEvent.ColumnName = "Event";
			// colGroupNo
			this.colGroupNo.Caption = "GroupNo";
			this.colGroupNo.ColumnName = "GroupNo";
			this.colGroupNo.DataType = typeof(System.Int32);
			// colParentRow
			this.colParentRow.ColumnName = "ParentRow";
			this.colParentRow.DataType = typeof(object);
			// colExpandRect
			this.colExpandRect.ColumnName = "ExpandRect";
			this.colExpandRect.DataType = typeof(object);
			// colIsExpand
			this.colIsExpand.ColumnName = "IsExpand";
			this.colIsExpand.DataType = typeof(System.Boolean);
			// colChapterData
			this.colChapterData.ColumnName = "ChapterData";
			this.colChapterData.DataType = typeof(object);
			// colFileSize
			this.colFileSize.ColumnName = "FileSize";
			this.colFileSize.DataType = typeof(System.Int64);
			// tripDataGridViewCheckBoxColumn
			resources.ApplyResources(tripDataGridViewCheckBoxColumn, "tripDataGridViewCheckBoxColumn");
			tripDataGridViewCheckBoxColumn.DataPropertyName = "Trip";
			tripDataGridViewCheckBoxColumn.Name = "tripDataGridViewCheckBoxColumn";
			// chapterDataGridViewCheckBoxColumn
			resources.ApplyResources(chapterDataGridViewCheckBoxColumn, "chapterDataGridViewCheckBoxColumn");
			chapterDataGridViewCheckBoxColumn.DataPropertyName = "Chapter";
			chapterDataGridViewCheckBoxColumn.Name = "chapterDataGridViewCheckBoxColumn";
			// dateDataGridViewTextBoxColumn
			resources.ApplyResources(dateDataGridViewTextBoxColumn, "dateDataGridViewTextBoxColumn");
			dateStyle.Format = "yyyy.MM.dd HH:mm.ss";
			dateDataGridViewTextBoxColumn.DefaultCellStyle = dateStyle;
			dateDataGridViewTextBoxColumn.DataPropertyName = "Date";
			dateDataGridViewTextBoxColumn.Name = "dateDataGridViewTextBoxColumn";
			// eventDataGridViewTextBoxColumn
			resources.ApplyResources(this.eventDataGridViewTextBoxColumn, "eventDataGridViewTextBoxColumn");
			this.eventDataGridViewTextBoxColumn.DataPropertyName = "Event";
			this.eventDataGridViewTextBoxColumn.Name = "eventDataGridViewTextBoxColumn";
			// TreeDataGridView
			resources.ApplyResources(this, "$this");
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.AllowUserToResizeColumns = false;
			this.AllowUserToResizeRows = false;
			this.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.Columns.AddRange(new DataGridViewColumn[] {
				this.tripDataGridViewCheckBoxColumn,
				this.chapterDataGridViewCheckBoxColumn,
				this.dateDataGridViewTextBoxColumn,
				this.eventDataGridViewTextBoxColumn
			});
			this.DataMember = "tblBackup";
			this.DataSource = this.dataSet;
			this.MultiSelect = false;
			this.RowHeadersVisible = false;
			this.RowTemplate.Height = 21;
			this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tblBackup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

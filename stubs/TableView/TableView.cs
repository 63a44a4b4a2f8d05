// Stand-in for the Tacticsoft TableView asset: a vertical list of cells that a data source fills,
// with a reuse pool by reuseIdentifier. Every row gets a cell (no viewport culling).
using System.Collections.Generic;
using UnityEngine;

namespace Tacticsoft
{
    public interface ITableViewDataSource
    {
        int GetNumberOfRowsForTableView(TableView tableView);
        float GetHeightForRowInTableView(TableView tableView, int row);
        TableViewCell GetCellForRowInTableView(TableView tableView, int row);
    }

    public class TableViewCell : MonoBehaviour
    {
        public virtual string reuseIdentifier { get { return GetType().Name; } }
    }

    public class TableView : MonoBehaviour
    {
        public ITableViewDataSource dataSource;
        public float scrollY;

        List<float> rowHeights;
        List<TableViewCell> cells = new List<TableViewCell>();
        Dictionary<string, List<TableViewCell>> reusableCells = new Dictionary<string, List<TableViewCell>>();

        /// <summary>
        /// Pools the shown cells (inactive), then asks the data source for the rows and places each
        /// row's cell under the table, active, one below the other.
        /// </summary>
        public void ReloadData()
        {
            foreach (TableViewCell cell in cells)
            {
                cell.gameObject.SetActive(false);
                if (!reusableCells.ContainsKey(cell.reuseIdentifier)) reusableCells[cell.reuseIdentifier] = new List<TableViewCell>();
                reusableCells[cell.reuseIdentifier].Add(cell);
            }
            cells.Clear();
            rowHeights = new List<float>();
            float y = 0;
            int rows = dataSource.GetNumberOfRowsForTableView(this);
            for (int row = 0; row < rows; row++)
            {
                rowHeights.Add(dataSource.GetHeightForRowInTableView(this, row));
                TableViewCell cell = dataSource.GetCellForRowInTableView(this, row);
                cell.transform.SetParent(transform, false);
                cell.transform.localPosition = new Vector3(0, -y, 0);
                cell.gameObject.SetActive(true);
                cells.Add(cell);
                y += rowHeights[row];
            }
        }

        public TableViewCell GetReusableCell(string reuseIdentifier)
        {
            List<TableViewCell> pool;
            if (!reusableCells.TryGetValue(reuseIdentifier, out pool) || pool.Count == 0) return null;
            TableViewCell cell = pool[0];
            pool.RemoveAt(0);
            return cell;
        }

        /// <summary>The scroll that brings the row's top (above) or bottom to the top of the view.</summary>
        public float GetScrollYForRow(int row, bool above)
        {
            float y = 0;
            for (int i = 0; i < row + (above ? 0 : 1) && i < rowHeights.Count; i++) y += rowHeights[i];
            return y;
        }

        public bool IsTableViewInitialized()
        {
            return rowHeights != null;
        }
    }
}

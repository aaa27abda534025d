/*
 * Stores a cell's row, column and depth as plain public integers set by the constructor.
 */
using System.Collections.Generic;

public class GridData
{
    public int row;
    public int col;
    public int depth;
    
    public GridData(int r, int c, int d)
    {
        row = r;
        col = c;
        depth = d;
    }

    /// <summary>
    /// Static, so every caller shares this one list; it starts empty.
    /// </summary>
    public static List<GridData> gridData = new List<GridData>();
}

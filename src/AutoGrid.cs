using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sizes its own RectTransform to fit a GridLayoutGroup laid out as a single row or column,
/// recomputed only when flagged.
/// </summary>
public class AutoGrid : MonoBehaviour {
    private bool needResize;
    private float oldWidth;
    private float oldHeight;
    /// <summary>
    /// Hides the inherited enabled property; any set, true or false, only forces a resize on the
    /// next Update, and a false value turns the component back on instead of off.
    /// </summary>
    public bool enabled
    {
        set
        {
            if (!value) { this.enabled = true; needResize = true; }
            else { needResize = true; }
        }
    }
    // Use this for initialization
    void OnEnable () {
        needResize = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (needResize)
        {
            ResizeGrid();
        }
	}
    /// <summary>
    /// Assumes a GridLayoutGroup on the same object and one cell per child; spacing is counted per
    /// child and padding once, so 3 children of 100 wide with 10 left, 10 right and 5 spacing give a
    /// width of 335.
    /// </summary>
    void ResizeGrid()
    {
        var childCount = transform.childCount;
        float width;
        float height;
        GridLayoutGroup grid = transform.GetComponent<GridLayoutGroup>();
        if(grid.startAxis == GridLayoutGroup.Axis.Horizontal)
        {
            width = (grid.cellSize.x + grid.spacing.x) * childCount + grid.padding.left + grid.padding.right;
            height = (grid.cellSize.y + grid.padding.top + grid.padding.bottom);
            // Skips the RectTransform write when the size has not changed since the last resize.
            if (width != oldWidth || height != oldHeight)
            {
                setSize(width, height);
                oldWidth = width;
                oldHeight = height;
            }
        }
        else
        {
            width = (grid.cellSize.x + grid.padding.left + grid.padding.right);
            height = (grid.cellSize.y + grid.spacing.y) * childCount + grid.padding.top + grid.padding.bottom;
            if (width != oldWidth || height != oldHeight)
            {
                setSize(width, height);
                oldWidth = width;
                oldHeight = height;
            }
        }
        // Cleared here so the grid is measured once per request, not every frame.
        needResize = false;
    }
    void setSize(float width, float height)
    {
        transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }
}

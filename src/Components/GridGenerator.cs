/*
 * Lays a grid of cells over a canvas and maps points to the nearest cell. Initialize divides the
 * canvas rect by a scale factor computed from the screen and the CanvasScaler's reference
 * resolution, then fills the grid row by row from the top-left. GetClosestCell needs that grid and
 * uses the same cell size and spacing.
 */
using Source.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Source.Components
{
    public class GridGenerator : MonoBehaviour
    {
        [SerializeField] private CanvasScaler _canvas;
        [SerializeField] private Vector2 _cellSize;
        [SerializeField] private Vector2 _spacing;

        private GridCell[,] _grid;
        private Vector2 _canvasSize;

        public void Initialize()
        {
            RectTransform canvasRectTransform = (RectTransform)_canvas.transform;

            CreateGrid(canvasRectTransform);
        }

        /// <summary>
        /// Requires Initialize and at least one cell, since it measures from _grid[0, 0]. Example:
        /// if the first centre x is -450 and the step is 100, point x -290 gives 1.6, which rounds
        /// to column 2.
        /// </summary>
        public GridCell GetClosestCell(Vector2 point)
        {
            // Steps from the first cell's centre; rows run downward, and points past the grid clamp
            // to the edge cell.
            int column = Mathf.Clamp(Mathf.RoundToInt((point.x - _grid[0, 0].Position.x) / (_cellSize.x + _spacing.x)), 0, _grid.GetLength(1) - 1);
            int row = Mathf.Clamp(Mathf.RoundToInt((_grid[0, 0].Position.y - point.y) / (_cellSize.y + _spacing.y)), 0, _grid.GetLength(0) - 1);

            return _grid[row, column];
        }

        private void CreateGrid(RectTransform canvasRectTransform)
        {
            Rect canvasRect = canvasRectTransform.rect;

            float spacingX = _spacing.x;
            float spacingY = _spacing.y;
            float cellWidth = _cellSize.x;
            float cellHeight = _cellSize.y;

            // Scale factor from the current screen size, used to shrink the rect into reference
            // units.
            float canvasScaleFactor = GetScaleFactor(_canvas);
            float canvasWidth = canvasRect.width / canvasScaleFactor;
            float canvasHeight = canvasRect.height / canvasScaleFactor;

            _canvasSize = new Vector2(canvasWidth, canvasHeight);

            // Each column takes a cell plus one spacing, after one leading spacing. Width 1000,
            // spacing 10 and cell 90 give (1000 - 10) / 100 = 9.9, truncated to 9 columns. Rows
            // follow the same rule.
            int columns = (int)((canvasWidth - spacingX) / (cellWidth + spacingX));
            int rows = (int)((canvasHeight - spacingY) / (cellHeight + spacingY));

            _grid = new GridCell[rows, columns];

            // The first cell's centre sits one spacing plus half a cell in from the left and top
            // edges, measured around the rect's centre.
            float startX = canvasRect.center.x - (canvasWidth / 2f) + spacingX + (cellWidth / 2f);
            Vector2 cellPosition = new Vector2(startX, canvasRect.center.y + (canvasHeight / 2f) - spacingY - (cellHeight / 2f));


            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    // Stored as [row, column], so GetLength(0) is rows and GetLength(1) is
                    // columns.
                    _grid[row, column] = new GridCell(cellPosition, false);

                    cellPosition.x += cellWidth + spacingX;
                }

                cellPosition.x = startX;
                // Rows step downward from the top.
                cellPosition.y -= cellHeight + spacingY;
            }
        }

        private float GetScaleFactor(CanvasScaler scaler)
        {
            float currentWidth = Screen.width;
            float currentHeight = Screen.height;
            float referenceWidth = scaler.referenceResolution.x;
            float referenceHeight = scaler.referenceResolution.y;
            float match = scaler.matchWidthOrHeight;

            float widthRatio = currentWidth / referenceWidth;
            float heightRatio = currentHeight / referenceHeight;

            // Weighted geometric mean of the width and height ratios with matchWidthOrHeight as
            // the weight. Screen 1920×1080 against reference 960×540 gives ratio 2 on both axes,
            // so 2 for any match; match 0 uses the width ratio alone.
            return Mathf.Pow(widthRatio, 1f - match) * Mathf.Pow(heightRatio, match);
        }
    }
}

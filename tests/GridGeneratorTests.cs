using Source.Components;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Source.Tests
{
    public class GridGeneratorTests
    {
        [Fact]
        public void GetClosestCell_ReturnsTheNearestCentre_AndTheEdgeCellPastTheGrid()
        {
            Engine.Reset();
            var grid = Object.Instantiate(Resources.Load<GameObject>("Prefabs/TestGrid")).GetComponent<GridGenerator>();
            grid.Initialize();

            // 17 x 9 cells of 100 + 10 spacing on a 1920 x 1080 canvas centred on its pivot: the first
            // centre (-900, 480) lies one spacing in from the top-left corner, row 4, column 8 is
            // centred at (-20, 40), the last cell at (860, -400).
            Assert.Equal(new Vector2(-900f, 480f), grid.GetClosestCell(new Vector2(-960f, 540f)).Position);
            Assert.Equal(new Vector2(-20f, 40f), grid.GetClosestCell(new Vector2(30f, -10f)).Position);
            Assert.Equal(new Vector2(860f, -400f), grid.GetClosestCell(new Vector2(2500f, -900f)).Position);
        }
    }
}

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

            // 17 x 9 cells of 100 + 10 spacing, the first centre at (60, 1020): row 4, column 8
            // is centred at (940, 580), the last cell at (1820, 140).
            Assert.Equal(new Vector2(940f, 580f), grid.GetClosestCell(new Vector2(970f, 540f)).Position);
            Assert.Equal(new Vector2(1820f, 140f), grid.GetClosestCell(new Vector2(2500f, -300f)).Position);
        }
    }
}

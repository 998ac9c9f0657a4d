/*
 * Checks `HiscoreList` insertion: `add` returns the row a score lands in, or -1 when it misses the
 * full table.
 */
using com.alrania.engine.util;
using System.Linq;
using Xunit;

public class HiscoreTests
{
    [Fact]
    public void Scores_stay_in_descending_order_with_ties_newest_first_and_the_last_pushed_out()
    {
        var list = new HiscoreList(3, "test");
        Assert.Equal(0, list.add(100, "A", 0));
        Assert.Equal(0, list.add(300, "B", 0));
        Assert.Equal(1, list.add(200, "C", 0));
        // D ties C at 200 and goes above it, taking row 1 and pushing C to row 2.
        Assert.Equal(1, list.add(200, "D", 0));
        // 50 is below all three rows, so it is refused.
        Assert.Equal(-1, list.add(50, "E", 0));
        Assert.Equal(new[] { "B", "D", "C" }, new[] { list.getTag(0), list.getTag(1), list.getTag(2) });
        Assert.Equal(new[] { 300, 200, 200 }, new[] { list.getScore(0), list.getScore(1), list.getScore(2) });
        // Rows pushed down show their new place.
        Assert.Equal(new[] { "1.  B", "2.  D", "3.  C" }, list.getList().Select(entry => entry.text.Substring(0, 5)));
    }
}

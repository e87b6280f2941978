/*
 * Checks the loaded tables: every card id in a unit's groups must have a card row, and every buff
 * type must have a buff row.
 */
using System.Linq;
using Xunit;

public class TableTests
{
    [Fact]
    public void EveryCardThatAUnitHoldsAndEveryBuffHasARow()
    {
        TestHost.Boot();
        foreach (TUnit unit in TableData.TUnitData.Values)
        {
            foreach (string group in new[] { unit.constGroup, unit.upGroup1, unit.upGroup2 })
            {
                // A null group counts as empty, and blank entries are skipped.
                foreach (string id in (group ?? string.Empty).Split(';').Where(s => s.Trim().Length > 0))
                {
                    // Ids may be written as decimals, so each is parsed as a float and cut down to
                    // an int.
                    Assert.True(TableData.TCardData.ContainsKey((int)float.Parse(id)), "card " + id + " of unit " + unit.id);
                }
            }
        }
        Assert.True(TableData.TCardData.ContainsKey(16041));
        foreach (eBuffType buff in System.Enum.GetValues(typeof(eBuffType)))
        {
            Assert.True(TableData.TBuffData.ContainsKey((int)buff), "buff " + buff);
        }
    }
}

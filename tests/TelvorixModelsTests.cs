/*
 * Checks that Supply.DeepCopy gives the copy a Zones list of its own. Adding "C" to the copy
 * leaves the original's ZonesStr at "A,B", while the copy's reads "A,B,C". A plain field such as
 * Name carries over.
 */
using Telvorix.Models;

namespace Tests;

public class TelvorixModelsTests
{
    [Fact]
    public void DeepCopy_gives_the_copy_its_own_zones_and_ZonesStr_joins_them_with_commas()
    {
        var supply = new Supply
        {
            StartDateTime = new DateTime(2025, 5, 1), StopDateTime = null, Name = "S1", AdditionalCode = "",
            TraceCode1 = "T1", TraceCode2 = "T2", Id = 7, ExternalId1 = "E1", ExternalId2 = 2, ShedNumber = "3",
            EggType = "L", LayDate = new DateTime(2025, 4, 30), SupplyDate = new DateTime(2025, 5, 1),
            PlannedEggs = 100, AmountOfEggs = 90, TicketNumber = "K", InfeedType = "I", Zones = ["A", "B"],
        };

        var copy = supply.DeepCopy();
        // Changing only the copy's list shows whether the two objects share one Zones instance.
        copy.Zones.Add("C");

        Assert.Equal("A,B", supply.ZonesStr);
        Assert.Equal("A,B,C", copy.ZonesStr);
        Assert.Equal(supply.Name, copy.Name);
    }
}

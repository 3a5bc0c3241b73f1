using Xunit;

// The engine stand-in keeps its state in statics, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PrizeRuleTests
{
    [Fact]
    public void EachTierPaysItsTicketsTimesItsPayout()
    {
        long payoutPerTicket;
        long prizeTicketCount;

        // 6 main picked with 5 matched, 2 power picked with 1 matched: one Second-tier ticket, the
        // five matched main balls with the unmatched powerball.
        Assert.Equal(1_000_000, GoldenBallsFortunePayoutHelper.GetPrizePayout(GoldenBallsFortunePrizeType.Second, 6, 2, 5, 1, out payoutPerTicket, out prizeTicketCount));
        Assert.Equal(1, prizeTicketCount);

        // 7 main picked with 3 matched, 3 power picked with 1 matched: C(3,3) x C(4,2) x C(1,1) = 6
        // Fifth-tier tickets of 100.
        Assert.Equal(600, GoldenBallsFortunePayoutHelper.GetPrizePayout(GoldenBallsFortunePrizeType.Fifth, 7, 3, 3, 1, out payoutPerTicket, out prizeTicketCount));
        Assert.Equal(6, prizeTicketCount);

        // The First tier needs the powerball too.
        Assert.Equal(0, GoldenBallsFortunePayoutHelper.GetPrizePayout(GoldenBallsFortunePrizeType.First, 5, 1, 5, 0, out payoutPerTicket, out prizeTicketCount));

        // With 5 main picked and all 5 matched, no ticket can hold just 4 of them.
        Assert.Equal(0, GoldenBallsFortunePayoutHelper.GetPrizePayout(GoldenBallsFortunePrizeType.Fourth, 5, 1, 5, 1, out payoutPerTicket, out prizeTicketCount));
        Assert.Equal(0, prizeTicketCount);
    }
}

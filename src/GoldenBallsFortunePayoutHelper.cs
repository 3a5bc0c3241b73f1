/// <summary>
/// Computes what one prize tier pays across every 5+1 ticket that can be formed from a player's
/// picked golden balls, given how many picked main balls and powerballs were matched in the draw.
/// Each tier fixes the main and powerball matches it needs and a per-ticket amount. The method
/// counts the tickets that hit exactly that combination and multiplies the count by the amount. A
/// prize type not listed pays 0 per ticket.
/// </summary>
public static class GoldenBallsFortunePayoutHelper
{
	public static long GetPrizePayout(GoldenBallsFortunePrizeType prizeType,
		int pickedGoldenMainBallCount, int pickedGoldenPowerballCount,
		int matchedGoldenMainBallCount, int matchedGoldenPowerballCount,
		out long payoutPerTicket, out long prizeTicketCount)
	{
		payoutPerTicket = 0;
		prizeTicketCount = 0;

		int goldenMainBallToMatch = 0;
		int goldenPowerballToMatch = 0;
		switch (prizeType)
		{
			case GoldenBallsFortunePrizeType.First:
				goldenMainBallToMatch = 5;
				goldenPowerballToMatch = 1;
				payoutPerTicket = 490_936_628;
				break;
			case GoldenBallsFortunePrizeType.Second:
				goldenMainBallToMatch = 5;
				goldenPowerballToMatch = 0;
				payoutPerTicket = 1_000_000;
				break;
			case GoldenBallsFortunePrizeType.Third:
				goldenMainBallToMatch = 4;
				goldenPowerballToMatch = 1;
				payoutPerTicket = 50_000;
				break;
			case GoldenBallsFortunePrizeType.Fourth:
				goldenMainBallToMatch = 4;
				goldenPowerballToMatch = 0;
				payoutPerTicket = 100;
				break;
			case GoldenBallsFortunePrizeType.Fifth:
				goldenMainBallToMatch = 3;
				goldenPowerballToMatch = 1;
				payoutPerTicket = 100;
				break;
			case GoldenBallsFortunePrizeType.Sixth:
				goldenMainBallToMatch = 3;
				goldenPowerballToMatch = 0;
				payoutPerTicket = 7;
				break;
			case GoldenBallsFortunePrizeType.Seventh:
				goldenMainBallToMatch = 2;
				goldenPowerballToMatch = 1;
				payoutPerTicket = 7;
				break;
			case GoldenBallsFortunePrizeType.Eighth:
				goldenMainBallToMatch = 1;
				goldenPowerballToMatch = 1;
				payoutPerTicket = 4;
				break;
			case GoldenBallsFortunePrizeType.Ninth:
				goldenMainBallToMatch = 0;
				goldenPowerballToMatch = 1;
				payoutPerTicket = 4;
				break;
		}

		// With too few matches no ticket can reach this tier, so the result is 0 with a zero
		// ticket count, though payoutPerTicket keeps the tier's amount.
		if (matchedGoldenMainBallCount >= goldenMainBallToMatch && matchedGoldenPowerballCount >= goldenPowerballToMatch)
		{
			// Choose the matched balls the tier needs, then fill the rest of the ticket from
			// unmatched picks. For example, Sixth with 7 main picks (4 matched) and 2 powerballs
			// (1 matched) gives 4·3·1·1 = 12 tickets and returns 84.
			prizeTicketCount =
				MathHelper.nCr(matchedGoldenMainBallCount, goldenMainBallToMatch) *
				MathHelper.nCr(pickedGoldenMainBallCount - matchedGoldenMainBallCount, 5 - goldenMainBallToMatch) *
				MathHelper.nCr(matchedGoldenPowerballCount, goldenPowerballToMatch) *
				MathHelper.nCr(pickedGoldenPowerballCount - matchedGoldenPowerballCount, 1 - goldenPowerballToMatch);
			return prizeTicketCount * payoutPerTicket;
		}
		else
		{
			return 0;
		}
	}
}

/// <summary>
/// Counting helpers for the golden-balls cost and payout rules.
/// </summary>
public static class MathHelper
{
    /// <summary>
    /// The number of r-element combinations of n elements; 0 when r is greater than n, so a tier
    /// that needs more unmatched balls than were picked has no ticket.
    /// </summary>
    public static long nCr(int n, int r)
    {
        if (r > n)
        {
            return 0;
        }

        long result = 1;
        for (int i = 1; i <= r; i++)
        {
            // Multiplying before dividing keeps every step a whole number: the partial product is
            // C(n - r + i, i).
            result = result * (n - r + i) / i;
        }

        return result;
    }
}

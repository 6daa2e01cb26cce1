/// <summary>
/// Computes factorials recursively; any input of one or less, including negatives, returns 1.
/// </summary>
public static class MathUtility {
    public static long Factorial(int i) {
        if (i <= 1) {
            return 1;
        }
        return i * Factorial(i - 1);
    }
}

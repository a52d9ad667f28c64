/*
 * Greatest common divisor by Euclid's remainder loop: GCD(12, 18) goes (18,12), (12,6), (6,0) and
 * returns 6.
 */
namespace MyLibrary
{
    public static class MyMethod
    {
        /// <summary>
        /// 最大公約数 (Euclid's algorithm).
        /// </summary>
        public static int GreatestCommonDivisor(int a, int b)
        {
            while (0 != b)
            {
                int r = a % b;
                a = b;
                b = r;
            }
            return a;
        }
    }
}

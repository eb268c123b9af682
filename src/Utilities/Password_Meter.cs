namespace galmeRo.mSecure.Utilities
{
    /// <summary>
    /// Rates a password's strength for ctlPasswordMeter.
    /// </summary>
    public static class Password_Meter
    {
        /// <summary>
        /// Returns -1 for an empty password, else a score from 0 to 100: four points per character
        /// up to 50, plus 10 each for lower case, upper case and digits, and 20 for other symbols.
        /// </summary>
        public static int Check(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return -1;
            }

            bool lower = false, upper = false, digit = false, symbol = false;
            foreach (char c in password)
            {
                if (char.IsLower(c)) lower = true;
                else if (char.IsUpper(c)) upper = true;
                else if (char.IsDigit(c)) digit = true;
                else symbol = true;
            }

            int score = System.Math.Min(password.Length * 4, 50);
            if (lower) score += 10;
            if (upper) score += 10;
            if (digit) score += 10;
            if (symbol) score += 20;
            return System.Math.Min(score, 100);
        }
    }
}

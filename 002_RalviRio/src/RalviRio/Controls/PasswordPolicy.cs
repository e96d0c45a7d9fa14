/*
 * Checks a new password and its confirmation in a fixed order and returns the first rule broken:
 * empty, mismatch, too short, too long, then too few character groups.
 */
using System.Linq;

namespace RalviRio.Controls
{
    /// <summary>
    /// The rules a new password must meet: 8 to 128 characters from at least two of the groups
    /// lower case, upper case, digits and other characters.
    /// </summary>
    internal static class PasswordPolicy
    {
        public const int MinimumLength = 8;
        public const int MaximumLength = 128;

        public enum PasswordValidationResult
        {
            OK,
            EmptyPassword,
            NoPasswordMatch,
            PasswordTooShort,
            PasswordTooLong,
            PasswordComplexityTooLow
        }

        public static PasswordValidationResult Validate(string password, string confirmation)
        {
            if (string.IsNullOrEmpty(password))
                return PasswordValidationResult.EmptyPassword;
            // Mismatch is checked before length, so a short password typed two different ways
            // reports NoPasswordMatch.
            if (password != confirmation)
                return PasswordValidationResult.NoPasswordMatch;
            if (password.Length < MinimumLength)
                return PasswordValidationResult.PasswordTooShort;
            if (password.Length > MaximumLength)
                return PasswordValidationResult.PasswordTooLong;
            // Each group counts once, however often it appears: "password1" has lower case letters
            // and digits, which is 2 groups and passes, while "abcdefgh" has only 1.
            int groups = (password.Any(char.IsLower) ? 1 : 0) + (password.Any(char.IsUpper) ? 1 : 0)
                + (password.Any(char.IsDigit) ? 1 : 0) + (password.Any(c => !char.IsLetterOrDigit(c)) ? 1 : 0);
            if (groups < 2)
                return PasswordValidationResult.PasswordComplexityTooLow;
            return PasswordValidationResult.OK;
        }
    }
}

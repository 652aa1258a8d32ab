// Part of the stand-in for the GarnoLio web service: a plain stand-in of its sign-in service,
// accounts with salted password hashes and bearer tokens that expire.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace GarnoLioService
{
    /// <summary>
    /// One account: its credentials and, per entity type, its synced items by id.
    /// </summary>
    public class Account
    {
        public string Email { get; set; }
        public string PasswordSalt { get; set; }
        public string PasswordHash { get; set; }
        public Dictionary<string, Dictionary<string, JObject>> Entities { get; set; } = new Dictionary<string, Dictionary<string, JObject>>();
    }

    /// <summary>
    /// Accounts by lower-case email address, and the bearer tokens handed out (kept in memory
    /// only: after a restart clients sign in again).
    /// </summary>
    public class Accounts
    {
        public Dictionary<string, Account> ByEmail { get; set; } = new Dictionary<string, Account>();

        private readonly Dictionary<string, (string Email, DateTime Expires)> tokens = new Dictionary<string, (string, DateTime)>();

        /// <summary>
        /// Returns the errors by field; none when the account was made.
        /// </summary>
        public Dictionary<string, List<string>> Register(string email, string password, string confirmPassword)
        {
            var errors = new Dictionary<string, List<string>>();
            email = email?.Trim() ?? string.Empty;
            int at = email.IndexOf('@');
            if (at < 1 || at == email.Length - 1)
            {
                AddError(errors, "Email", "The Email field is not a valid e-mail address.");
            }
            else if (ByEmail.ContainsKey(email.ToLowerInvariant()))
            {
                AddError(errors, "Email", "Email '" + email + "' is already taken.");
            }

            CheckNewPassword(errors, password, confirmPassword);
            if (errors.Count == 0)
            {
                var account = new Account { Email = email };
                SetPassword(account, password);
                ByEmail[email.ToLowerInvariant()] = account;
            }

            return errors;
        }

        /// <summary>
        /// A new bearer token, or null when the email address or password is wrong.
        /// </summary>
        public string SignIn(string email, string password, TimeSpan lifetime)
        {
            if (email == null || !ByEmail.TryGetValue(email.Trim().ToLowerInvariant(), out var account) || Hash(account.PasswordSalt, password) != account.PasswordHash)
            {
                return null;
            }

            var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            tokens[token] = (account.Email.ToLowerInvariant(), DateTime.UtcNow + lifetime);
            return token;
        }

        /// <summary>
        /// The account of a "Bearer" authorization header whose token is known and unexpired.
        /// </summary>
        public Account Authenticate(string authorization)
        {
            const string scheme = "Bearer ";
            if (authorization == null || !authorization.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)
                || !tokens.TryGetValue(authorization.Substring(scheme.Length).Trim(), out var token))
            {
                return null;
            }

            if (token.Expires <= DateTime.UtcNow)
            {
                tokens.Remove(authorization.Substring(scheme.Length).Trim());
                return null;
            }

            return ByEmail.TryGetValue(token.Email, out var account) ? account : null;
        }

        public Dictionary<string, List<string>> ChangePassword(Account account, string oldPassword, string newPassword, string confirmPassword)
        {
            var errors = new Dictionary<string, List<string>>();
            if (Hash(account.PasswordSalt, oldPassword) != account.PasswordHash)
            {
                AddError(errors, "OldPassword", "Incorrect password.");
            }

            CheckNewPassword(errors, newPassword, confirmPassword);
            if (errors.Count == 0)
            {
                SetPassword(account, newPassword);
            }

            return errors;
        }

        private static void CheckNewPassword(Dictionary<string, List<string>> errors, string password, string confirmPassword)
        {
            if (password == null || password.Length < 6)
            {
                AddError(errors, "Password", "The Password must be at least 6 characters long.");
            }
            else if (password != confirmPassword)
            {
                AddError(errors, "ConfirmPassword", "The password and confirmation password do not match.");
            }
        }

        private static void AddError(Dictionary<string, List<string>> errors, string field, string message)
        {
            if (!errors.TryGetValue(field, out var list))
            {
                errors[field] = list = new List<string>();
            }

            list.Add(message);
        }

        private static void SetPassword(Account account, string password)
        {
            account.PasswordSalt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
            account.PasswordHash = Hash(account.PasswordSalt, password);
        }

        private static string Hash(string salt, string password)
        {
            return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(salt + ":" + (password ?? string.Empty))));
        }
    }
}

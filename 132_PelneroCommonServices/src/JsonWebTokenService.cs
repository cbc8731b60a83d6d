/*
 * Decodes a JSON Web Token string and returns its claim values, either all of them or only those
 * of one claim type, in the order the token lists them.
 */
using System.Collections.Generic;
using System.Linq;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

namespace Pelnero.Common.Services
{
    public class JsonWebTokenService
    {
        public List<string> GetDecodedJwtData(string jwt)
        {
            var securityToken = GetSecurityToken(jwt);
            return securityToken
                .Claims
                .Select(c => c.Value)
                .ToList();
        }

        public List<string> GetDecodedJwtData(string jwt, string claimType)
        {
            var securityToken = GetSecurityToken(jwt);
            return securityToken
                .Claims
                .Where(c => c.Type == claimType)
                .Select(c => c.Value)
                .ToList();
        }

        /// <summary>
        /// Both public methods share this parse step and then read its Claims; malformed token text
        /// makes ReadJwtToken throw.
        /// </summary>
        private JwtSecurityToken GetSecurityToken(string jwt)
        {
            return new JwtSecurityTokenHandler().ReadJwtToken(jwt);
        }
    }
}

/*
 * Authentication scheme kinds, with Unknown as zero; the Credential alias pairs a scheme with a
 * string.
 */
using System.Collections.Generic;

using Credential = System.Collections.Generic.KeyValuePair<BestHTTP.Authentication.AuthenticationTypes, string>;

namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes
    {
        Unknown,
        Basic,
        Digest
    }
}

/*
 * Exception type with no message or data; its type alone marks an authorization failure.
 */
using GarnoLio.Core.DataModel;
using System;

namespace GarnoLio.Core.Sync
{
    public class AuthorizationException : Exception
    {
        public AuthorizationException() { }
    }
}

/*
 * Exception type with no members of its own; it adds nothing beyond Exception.
 */
using System;

namespace Alsaren.IUS.Common.Client.Exceptions
{
    public class UnauthenticatedException:Exception
    {
    }
}

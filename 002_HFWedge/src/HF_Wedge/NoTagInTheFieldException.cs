/*
 * An exception type with no message or data; only its type distinguishes it.
 */
namespace HF_Wedge
{
    using System;

    public class NoTagInTheFieldException : Exception
    {
        public NoTagInTheFieldException()
        {
        }
    }
}

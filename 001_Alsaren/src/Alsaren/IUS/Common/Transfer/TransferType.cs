/*
 * Kinds of value a transferable element can carry, from empty and scalar types to binary, list and
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Transfer
{
    public enum TransferType
    {
        Empty,
        Integer,
        Long,
        Float,
        Double,
        Bool,
        String,
        DateTime,
        Binary,
        List,
        Dictionary
    }
}

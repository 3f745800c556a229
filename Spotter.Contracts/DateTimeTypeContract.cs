/*
 * Chooses whether a date-time question asks for a date, a time or both.
 */
using System;

namespace Spotter.Contracts
{
    public enum DateTimeTypeContract
    {
        Date,
        Time,
        DateTime
    }
}

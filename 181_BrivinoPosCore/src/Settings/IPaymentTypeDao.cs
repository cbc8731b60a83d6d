/*
 * Declares a parameterless load that returns a List of IPaymentType entries.
 */
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.Settings
{
    public interface IPaymentTypeDao
    {
        List<IPaymentType> Load();
    }
}

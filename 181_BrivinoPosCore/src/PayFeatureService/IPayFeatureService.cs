/*
 * Declares a read and a write of a boolean availability flag, both keyed by an IDataId.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.PayFeatureService
{
    public interface IPayFeatureService
    {
        bool IsPayFeatureAvailable(IDataId payFeature);
        void SetPayFeatureAvailableTo(IDataId payFeature, bool setEnabled);
    }
}

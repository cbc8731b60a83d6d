/*
 * Immutable key of three enum values, used to find broker subscriptions by value. Equals, == and
 * GetHashCode all use the same three fields, so equal keys built separately match in lists and
 * hash tables. EntityType defaults to Unknown when it is not given.
 */
namespace Rallato.Common.Broker
{
    public sealed class SubscriptionKey
    {
        readonly EViewOperationType _type;
        readonly EOperationType _otype;
        readonly EEntityType _etype;
        public EViewOperationType Type { get { return _type; } }
        public EOperationType OperationType { get { return _otype; } }
        public EEntityType EntityType { get { return _etype; } }

        public SubscriptionKey(EViewOperationType type, EOperationType operationType, EEntityType entityType = EEntityType.Unknown)
        {
            _type = type;
            _otype = operationType;
            _etype = entityType;
        }

        public override bool Equals(object obj)
        {
            if (System.Object.ReferenceEquals(null, obj))
                return false;

            SubscriptionKey sk = obj as SubscriptionKey;

            // Any object that is not a SubscriptionKey compares unequal.
            return System.Object.ReferenceEquals(null, sk) ? false : Equals(sk);
        }

        public bool Equals(SubscriptionKey sk)
        {
            return System.Object.ReferenceEquals(null, sk) ? false :
                ((Type == sk.Type) && (OperationType == sk.OperationType) && (EntityType == sk.EntityType));
        }

        public static bool operator ==(SubscriptionKey a, SubscriptionKey b)
        {
            // If both are referencing the same object OR both are null
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null and another isn’t
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        public static bool operator !=(SubscriptionKey a, SubscriptionKey b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Weights each field's underlying value. If they were 2, 3 and 1, the hash is 2*17 +
            // 3*11 + 1*7 = 74. Different keys can share a hash, and Equals then tells them apart.
            return (int)_type * 17 + (int)_otype * 11 + (int)_etype * 7;
        }

        public override string ToString()
        {
            // Joins the three enum member names with " - ".
            return string.Format("{0} - {1} - {2}", _type, _otype, _etype);
        }
    }
}

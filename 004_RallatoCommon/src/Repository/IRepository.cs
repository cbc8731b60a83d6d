/*
 * Repository contract that exposes the entity Type it works with.
 */
using System;
namespace Rallato.Common.Repository
{
    public interface IRepository
    {
        Type EntityType { get; }
    }
}

/*
 * Read-only identity, source and dates of a stored attachment, on top of its descriptive info;
 * only AttachmentAcquireDate can be set.
 */
using System;

namespace Rallato.Common.Claims
{
    public interface IAttachmentData:IAttachmentInfo
    {
        string AttachmentKey { get; }
        string AttachmentSource{get;}
        int TargetId { get;}
        int Id  { get;}
        DateTime AttachmentAcquireDate {get;set;}
        DateTime CreateDate { get; }
        
        
   }
}

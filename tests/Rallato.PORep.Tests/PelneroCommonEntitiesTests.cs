using System.Collections.Generic;
using System.Linq;
using Pelnero.Common.Entities;
using Rallato.Common.Security;
using Rallato.PORep.Practice;
using Xunit;

namespace Rallato.PORep.Tests
{
    /// <summary>
    /// 280's entities: a staff user's rights being edited, and a payor's required attachment.
    /// </summary>
    public class PelneroCommonEntitiesTests
    {
        static IUserRightEntry Right(EPermission permission) => new UserRightEntry { Permission = permission, Name = permission.ToString() };

        [Fact]
        public void UserRightsEditAndRestore()
        {
            var initial = new List<IUserRightEntry> { Right(EPermission.Administrator) };
            var user = new User { ExternalId = null };
            user.SetInitialState(initial);
            Assert.Equal(string.Empty, user.ExternalId);
            Assert.False(user.IsAdmin);

            user.AddPermission(Right(EPermission.Administrator3));
            user.AddPermission(Right(EPermission.Administrator3));
            Assert.True(user.IsAdmin);
            Assert.Equal("Yes", user.IsAdminString);
            Assert.True(user.IsDirty);
            Assert.Equal(2, user.CurrentPermissions.Count);

            user.RemovePermission(Right(EPermission.Administrator));
            user.ExternalId = "corp\\ann";
            user.Restore();
            Assert.False(user.IsDirty);
            Assert.Equal(string.Empty, user.ExternalId);
            Assert.Equal(EPermission.Administrator, user.CurrentPermissions.Single().Permission);
            Assert.NotSame(initial[0], user.CurrentPermissions[0]);
        }

        [Fact]
        public void RequiredAttachmentNotesChangesAfterItsFirstValues()
        {
            var attachment = new RequiredAttachment { AdaCode = "D0120", Description = "Perio chart" };
            Assert.False(attachment.IsChanged);
            attachment.AdaCode = "D0120";
            Assert.False(attachment.IsChanged);
            attachment.AdaCode = "D0140";
            Assert.True(attachment.IsChanged);
            attachment.Description = "perio chart";
            Assert.True(attachment.IsChanged);
            Assert.True(new RequiredAttachment(true).IsChanged);
        }
    }
}

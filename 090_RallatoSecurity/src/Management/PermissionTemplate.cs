using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Security;

namespace Rallato.Security.Management
{
    /// <summary>
    /// A named set of permissions, kept by the theme engine (153) as a theme: the permission
    /// templates dialog saves it, the user permissions form applies it to a user.
    /// </summary>
    public class PermissionTemplate : IThemeEngineTheme
    {
        [IgnoreDataMember]
        public int ThemeId { get; set; }
        [IgnoreDataMember]
        public string DisplayName { get; set; }
        [IgnoreDataMember]
        public string ThemeName { get; set; }
        [IgnoreDataMember]
        public EThemeType ThemeType { get; set; }

        [DataMember]
        public List<EPermission> PermissionIds { get; set; } = new List<EPermission>();

        public bool DataIsEqual(IThemeEngineTheme otherGuy)
        {
            var other = otherGuy as PermissionTemplate;
            return other != null && new HashSet<EPermission>(PermissionIds ?? new List<EPermission>())
                .SetEquals(other.PermissionIds ?? new List<EPermission>());
        }

        public IThemeEngineTheme UpdateSerializeBytes(string savedData)
        {
            var returnTheme = (PermissionTemplate)ConvertThemeRecordToThemeBase(savedData);
            returnTheme.ThemeName = ThemeName;
            returnTheme.ThemeType = ThemeType;
            returnTheme.ThemeId = ThemeId;
            return returnTheme;
        }

        public IThemeEngineTheme ConvertThemeRecordToThemeBase(string dataString)
        {
            var stream = new MemoryStream(Encoding.ASCII.GetBytes(dataString));
            return (PermissionTemplate)new DataContractJsonSerializer(typeof(PermissionTemplate)).ReadObject(stream);
        }

        public IThemeEngineTheme GetDefaultTheme()
        {
            return new PermissionTemplate
            {
                ThemeName = "No Permission Templates have been set up",
                DisplayName = "No Permission Templates have been set up",
                ThemeType = EThemeType.DefaultTheme
            };
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}

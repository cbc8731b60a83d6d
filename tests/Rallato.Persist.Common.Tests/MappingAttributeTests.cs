using System.Data;
using System.Linq;
using System.Reflection;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.Persist.Common;
using Xunit;

namespace Rallato.Persist.Common.Tests
{
    [TableMapping("patient")]
    [DefineFilter("ByName", "lastname = ?", "lastname")]
    [DefineFilter("ByAge", "age between ? and ?", new[] { "lo", "hi" })]
    [AdHocFilter]
    [NamedQueryStatement("Count", "select count(*) from admin.patient")]
    [DynamicQueryStatement("PatientQuery")]
    class PatientEntity
    {
        [KeyColumn, AutoNumber, ColumnMapping("patid")] public int Id { get; set; }
        [ColumnMapping("lastname", EAdhocRangeColumn.LastName)] public string LastName { get; set; }
        [ColumnMapping("firstname"), FormatAsPhone] public string Phone { get; set; }
        [ForeignKey("provider", "provid")] public int ProviderId { get; set; }
        [ForeignColumn("provider", "name", "provid")] public string ProviderName { get; set; }
    }

    [ViewMapping("v_patient")] class PatientView { }

    [StoredProcedureMapping("sp_balance")]
    class BalanceInput { [StoredProcedureInput("patid", 2)] public int PatId { get; set; } }

    public class MappingAttributeTests
    {
        static T Prop<T>(string name) where T : System.Attribute => typeof(PatientEntity).GetProperty(name).GetCustomAttribute<T>();

        [Fact]
        public void TablesViewsAndProceduresReadWithAdminSchema()
        {
            Assert.Equal("admin.patient", typeof(PatientEntity).GetCustomAttribute<TableMappingAttribute>().Name);
            var view = typeof(PatientView).GetCustomAttribute<TableMappingAttribute>();
            Assert.IsType<ViewMappingAttribute>(view);
            Assert.Equal("admin.v_patient", view.Name);
            Assert.Equal("admin.sp_balance", typeof(BalanceInput).GetCustomAttribute<StoredProcedureMappingAttribute>().Name);
            var input = typeof(BalanceInput).GetProperty("PatId").GetCustomAttribute<StoredProcedureInputAttribute>();
            Assert.Equal(("patid", 2), (input.Name, input.OrdinalIndex));
        }

        [Fact]
        public void ColumnsCarryKeyForeignIdentityAndFormatMarks()
        {
            Assert.NotNull(Prop<KeyColumnAttribute>("Id"));
            Assert.NotNull(Prop<AutoNumberAttribute>("Id"));
            Assert.Equal(EAdhocRangeColumn.Unset, Prop<ColumnMappingAttribute>("Id").AdhocRange);
            Assert.Equal(EAdhocRangeColumn.LastName, Prop<ColumnMappingAttribute>("LastName").AdhocRange);
            Assert.NotNull(Prop<FormatAsPhoneAttribute>("Phone"));
            Assert.Equal("admin.provider", Prop<ForeignKeyAttribute>("ProviderId").ForeignTableName);
            var fc = Prop<ForeignColumnAttribute>("ProviderName");
            Assert.Equal("admin.provider", fc.TableName);
            Assert.Equal(new[] { "provid" }, fc.ForeignKeyColumnNames);
        }

        [Fact]
        public void FiltersAndQueriesAreDeclaredOnTheClass()
        {
            var filters = typeof(PatientEntity).GetCustomAttributes<DefineFilterAttribute>().ToList();
            Assert.Equal(3, filters.Count);
            Assert.Equal(new[] { "lastname" }, filters.Single(f => f.Name == "ByName").ParameterNames);
            Assert.Equal(2, filters.Single(f => f.Name == "ByAge").ParameterNames.Length);
            var adHoc = filters.OfType<AdHocFilterAttribute>().Single();
            Assert.Equal(AdHocFilterAttribute.AD_HOC_FILTER_NAME, adHoc.Name);
            Assert.Equal(new[] { "" }, adHoc.ParameterNames);
            Assert.Equal("Count", typeof(PatientEntity).GetCustomAttribute<NamedQueryStatementAttribute>().Name);
            Assert.Equal("PatientQuery", typeof(PatientEntity).GetCustomAttribute<DynamicQueryStatementAttribute>().QueryBuilderName);
        }

        [Fact]
        public void StoredProcedureParametersDefaultToInput()
        {
            Assert.Equal(ParameterDirection.Input, new SPParamTuple("@id", 1).Direction);
            Assert.Equal(ParameterDirection.Output, new SPParamTuple("@id", 1, ParameterDirection.Output).Direction);
        }
    }
}

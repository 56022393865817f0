/*
 * Checks the lookups between stored keys and the names the screens show: the fixed ones held by
 * the KVConstHelper singleton, and the ones read from the category and project tables.
 */
using System;
using ElviLor.Biz;
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using Xunit;

namespace ElviLor.Tests
{
    /// <summary>
    /// The lookups that turn stored keys into the names the screens show, and back.
    /// </summary>
    public class KVTests : Database
    {
        [Fact]
        public void ConstHelperTurnsKeysIntoNamesAndBack()
        {
            KVConstHelper kv = KVConstHelper.GetInstance();

            Assert.Equal("进行中", kv.GetValue<KVProjectStatus>(0));
            Assert.Equal(-2, kv.GetKey<KVProjectStatus>("失败结束"));
            Assert.Equal(new[] { "收入", "支出" }, kv.GetAllValue<KVCashFlowType>());
            Assert.Equal("应付", kv.GetValue<KVCurrentType>(-1));
            // A name outside the listed values gives key 0, and key 5 gives an empty string
            // instead of throwing.
            Assert.Equal(0, kv.GetKey<KVCashFlowType>("其他"));
            Assert.Equal("", kv.GetValue<KVCashFlowType>(5));
            // Types other than the fixed lookups throw NotSupportedException, whichever of the
            // three methods is called.
            Assert.Throws<NotSupportedException>(() => kv.GetValue<KVStaff>(1));
            Assert.Throws<NotSupportedException>(() => kv.GetAllValue<KVProject>());
            Assert.Throws<NotSupportedException>(() => kv.GetKey<string>("收入"));
        }

        [Fact]
        public void CategoryLookupSplitsIncomeFromOutcome()
        {
            DaCommon<KeyValue>.Add(new KeyValue { Type = 1, Value = "工资" });
            DaCommon<KeyValue>.Add(new KeyValue { Type = -1, Value = "房租" });
            DaCommon<KeyValue>.Add(new KeyValue { Type = -1, Value = "水电" });

            KVKeyValue kv = new KVKeyValue();
            Assert.Equal(new[] { "工资" }, kv.GetValues("收入"));
            // Outcome categories come newest first; an unknown type name also gives the outcome
            // list.
            Assert.Equal(new[] { "水电", "房租" }, kv.GetValues("支出"));
            Assert.Equal(new[] { "水电", "房租" }, kv.GetValues("未知"));
            // GetKey and GetValue turn a category name into its key and back.
            Assert.Equal("房租", kv.GetValue(kv.GetKey("房租")));
        }

        [Fact]
        public void GoingProjectsAreOnlyThoseInProgress()
        {
            DaCommon<Project>.Add(new Project { Name = "进行", Status = 0 });
            DaCommon<Project>.Add(new Project { Name = "完成", Status = 1 });
            DaCommon<Project>.Add(new Project { Name = "未开始", Status = -1 });

            Assert.Equal(new[] { "进行" }, new KVGoingProject().GetAllValue());
            // Going projects are only those with status 0; the full project list is newest first.
            Assert.Equal(new[] { "未开始", "完成", "进行" }, new KVProject().GetAllValue());
        }
    }
}

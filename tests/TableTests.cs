/*
 * Checks that every data table loads from its file: one row per non-blank data line, each
 * reachable by its id or level. A few known cell values are compared as well. Parsing text by hand
 * shows that a duplicate key logs an Error and keeps the first row, and that a lookup of a missing
 * key logs a Warning and gives null. Achievement lists are split on "|", and an empty cell gives a
 * null list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Qarth;
using Xunit;

namespace SydaTia.Game.Tests
{
    public class TableTests : GameTest
    {
        /// <summary>
        /// Loads the table and counts the lines of its file without the header and without blank
        /// lines. That count must equal the rows. Assert.Same then makes sure each row is the very
        /// instance its key returns, so no two rows share a key.
        /// </summary>
        static void Check<T>(TDTableMetaData meta, List<T> rows, Func<T, T> byKey) where T : class
        {
            meta.Load();
            Assert.Equal(File.ReadAllLines(meta.filePath).Skip(1).Count(l => l.Trim() != ""), rows.Count);
            Assert.All(rows, r => Assert.Same(r, byKey(r)));
        }

        /// <summary>
        /// Gives UTF-8 bytes for the tab-separated text handed to the Parse methods.
        /// </summary>
        static byte[] B(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }

        [Fact]
        public void EveryTableParsesItsFileKeyedByIdOrLevel()
        {
            Check(TDValueTable.metaData, TDValueTable.dataList, r => TDValueTable.GetData(r.level));
            Check(TDGroundTable.metaData, TDGroundTable.dataList, r => TDGroundTable.GetData(r.level));
            Check(TDSkillTable.metaData, TDSkillTable.dataList, r => TDSkillTable.GetData(r.id));
            Check(TDAttributeTable.metaData, TDAttributeTable.dataList, r => TDAttributeTable.GetData(r.id));
            Check(TDWeaponTable.metaData, TDWeaponTable.dataList, r => TDWeaponTable.GetData(r.id));
            Check(TDSkinItemTable.metaData, TDSkinItemTable.dataList, r => TDSkinItemTable.GetData(r.id));
            Check(TDMowerTable.metaData, TDMowerTable.dataList, r => TDMowerTable.GetData(r.id));
            Check(TDWheelTable.metaData, TDWheelTable.dataList, r => TDWheelTable.GetData(r.id));
            Check(TDMissionTable.metaData, TDMissionTable.dataList, r => TDMissionTable.GetData(r.id));
            Check(TDManualStrengthTable.metaData, TDManualStrengthTable.dataList, r => TDManualStrengthTable.GetData(r.level));
            Check(TDMyAchievementTable.metaData, TDMyAchievementTable.dataList, r => TDMyAchievementTable.GetData(r.id));
            Check(TDPurchaseTable.metaData, TDPurchaseTable.dataList, r => TDPurchaseTable.GetData(r.id));

            Assert.Equal(300, TDValueTable.count);
            Assert.Equal("3000", TDValueTable.GetData(300).dsc);
            Assert.Equal("177147000", TDGroundTable.GetData(13).unlockCost);
            Assert.Equal("Skill003", TDSkillTable.GetData(2).skillName);
            Assert.Equal(6, TDWeaponTable.GetData(3).aDNum);
            Assert.Equal("MowerIcon3", TDMowerTable.GetData(3).iconid);
            Assert.Equal("WheelShooter", TDWheelTable.GetData(5).desIcon);
            Assert.Equal("n", TDSkinItemTable.GetData(2).unlockInit);
            Assert.Equal(360, TDPurchaseTable.GetData("p4").diamond);
            Assert.Equal(new[] { 10, 20, 30, 50, 80 }, TDMyAchievementTable.GetData(3).RewardList);
        }

        [Fact]
        public void DuplicatesAreDroppedMissingKeysGiveNullAchievementsSplitOnBar()
        {
            string log = Logged(() =>
            {
                TDMowerTable.Parse(B("Id\tUnlockCost\n1\t5\n1\t6\n"));
                TDGroundTable.Parse(B("Level\tUnlockCost\n2\t7\n2\t8\n"));
                TDPurchaseTable.Parse(B("Id\tDiamond\np9\t1\np9\t2\n"));
            });
            // One Error is logged per table for the repeated key. The first row wins (5, "7", 1),
            // and each table is left with one row because Parse replaced its earlier contents.
            Assert.Equal(3, log.Split("Error:").Length - 1);
            Assert.Equal(5, TDMowerTable.GetData(1).unlockCost);
            Assert.Equal("7", TDGroundTable.GetData(2).unlockCost);
            Assert.Equal(1, TDPurchaseTable.GetData("p9").diamond);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { TDMowerTable.count, TDGroundTable.count, TDPurchaseTable.count });

            log = Logged(() =>
            {
                Assert.Null(TDMowerTable.GetData(0));
                Assert.Null(TDGroundTable.GetData(1));
                Assert.Null(TDPurchaseTable.GetData("p1"));
            });
            // Each lookup of a key that is no longer present gives null and logs one Warning,
            // three in all.
            Assert.Equal(3, log.Split("Warning:").Length - 1);

            // "3|12" and "4|8" split into integer lists. Row 8 has an empty Reward cell, so its
            // RewardList is null, not empty.
            TDMyAchievementTable.Parse(B("Id\tTopLevel\tRequirement\tReward\n7\t2\t3|12\t4|8\n8\t0\t\t\n"));
            Assert.Equal(new[] { 3, 12 }, TDMyAchievementTable.GetData(7).RequirementList);
            Assert.Equal(new[] { 4, 8 }, TDMyAchievementTable.GetData(7).RewardList);
            Assert.Null(TDMyAchievementTable.GetData(8).RewardList);
        }
    }
}

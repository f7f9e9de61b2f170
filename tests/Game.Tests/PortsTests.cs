using System;
using LitJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The player-state ports fed by server replies. Each test works on fresh ports; the booted player's come back after it.
	[Collection("booted")]
	public class PortsTests : IDisposable
	{
		readonly UserPort user = DataPort.user;
		readonly PetBag pet = DataPort.pet;
		readonly EquipPort equip = DataPort.equip;
		readonly RelicsPort relics = DataPort.relics;
		readonly AchievePort achieve = DataPort.achieve;
		readonly ItemBuyPort itembuy = DataPort.itembuy;

		// Hero at level 20 wearing equips 11 and 12 (13 owned, not worn, completes the bronze suit);
		// tower at level 10; chapter 1 relics in slots 0 (heroAtkAdd), 3 (towerAtkSpeedAdd), 4 (towerAtkAdd).
		const string Reply = @"{""user"":{""uid"":7,""name"":""p"",""gold"":100,""spar"":5,""isRelicsMsg"":0},
			""user_pet"":[{""id"":1,""uid"":7,""p_id"":1001,""lv"":20,""equip"":""11,12,0""},{""id"":2,""uid"":7,""p_id"":1002,""lv"":10,""equip"":""0""}],
			""user_equip"":[{""id"":11,""uid"":7,""e_id"":1101,""e_lv"":1,""type"":1,""star"":1,""property"":""{\""heroAtkAdd\"":0.1}""},
				{""id"":12,""uid"":7,""e_id"":""1102"",""e_lv"":1,""type"":2,""star"":1,""property"":""{\""heroCrit\"":0.05}""},
				{""id"":13,""uid"":7,""e_id"":1103,""e_lv"":1,""type"":3,""star"":1,""property"":""{\""heroAtkAdd\"":0.5}""}],
			""user_relics"":[{""id"":1,""uid"":7,""copy"":1,""relics"":""1,0,0,1,1,0,0,0""}],
			""user_itemBuy"":[{""id"":1,""uid"":7,""itemid"":103}],
			""user_achieve"":[{""id"":5,""uid"":7,""aid"":201,""type"":2,""progress"":0,""status"":0}]}";

		public PortsTests(BootedGame game)
		{
			DataPort.user = new UserPort(); DataPort.pet = new PetBag(); DataPort.equip = new EquipPort();
			DataPort.relics = new RelicsPort(); DataPort.achieve = new AchievePort(); DataPort.itembuy = new ItemBuyPort();
			DataPort.Load(JsonMapper.ToObject(Reply));
		}

		public void Dispose()
		{
			DataPort.user = user; DataPort.pet = pet; DataPort.equip = equip;
			DataPort.relics = relics; DataPort.achieve = achieve; DataPort.itembuy = itembuy;
		}

		[Fact]
		public void ReplyFillsThePortsAndALaterReplyMergesOnlyWhatItNames()
		{
			Assert.Equal("p", DataPort.user.data.name);
			Assert.Equal(20, DataPort.pet.GetRoleLv());
			Assert.Equal(1102, DataPort.equip.GetUserEquip(12).e_id);
			Assert.Equal(3, DataPort.relics.getCurRelicsNum(1));
			Assert.NotNull(DataPort.itembuy.getUserITemBuy_BuyID(103));
			Assert.Null(DataPort.equip.GetUserEquip(0));

			User_pet hero = DataPort.pet.GetUserPetWithPid(1001);
			User_pet heard = null;
			DataPort.pet.onValueChanged += p => heard = p;
			DataPort.Load(JsonMapper.ToObject(@"{""user"":{""gold"":250},""user_pet"":{""id"":1,""uid"":7,""p_id"":1001,""lv"":21,""equip"":""11,12,0""}}"));
			Assert.Equal(250, DataPort.user.data.gold);
			Assert.Equal(5, DataPort.user.data.spar);
			Assert.Equal("p", DataPort.user.data.name);
			Assert.Same(hero, heard);
			Assert.Equal(21, hero.lv);

			// A reply that is no object leaves the state alone.
			DataPort.Load(JsonMapper.ToObject("[1,2]"));
			DataPort.Load(null);
			Assert.Equal(250, DataPort.user.data.gold);
		}

		[Fact]
		public void PetFightFiguresComeFromTheTablesWornEquipmentRelicsAndSuits()
		{
			// Hero lv 20: atkW 48, crit 0.1, critValue 1; bonus 0.1; worn 0.1 + relic 0.01 + bronze suit 0.05; crit +0.05.
			Fight_pet hero = DataPort.pet.getPetData(1001, 0);
			Assert.Equal(48f, hero.damageBasic);
			Assert.Equal(0.26f, hero.damageBonus, 4);
			Assert.Equal(60.48f, hero.damageNormal, 3);
			Assert.Equal(0.15f, hero.critRatio, 4);
			Assert.Equal(120.96f, hero.critDamage, 3);
			Assert.Equal(69.552f, hero.damageAverage, 3);
			Assert.Equal("69.55", DataPort.pet.getPetDamage(1001, 0));

			// Tower lv 10: atkW 57 every 3 s; bonus 0.05 damage; relics +0.01 damage, +0.01 speed.
			Fight_pet tower = DataPort.pet.getPetData(1002, 10);
			Assert.Equal(60.42f, tower.damageNormal, 3);
			Assert.Equal(1.01f / 3, tower.atkSpeedSecond, 4);
			Assert.Equal(60.42f * 1.01f / 3, tower.damageAverageSecond, 3);

			// A pet the player lacks has no figures.
			Assert.Null(DataPort.pet.getPetData(1003, 0));
			Assert.Equal("", DataPort.pet.getPetDamage(1003, 0));
		}

		[Fact]
		public void AchievementReachingItsGoalIsMarkedAndLightsTheRedDot()
		{
			var msg = new GameObject("ControllerMsg").AddComponent<ControllerMsg>();
			msg.achieveMsg = new GameObject("achieveMsg");
			msg.relicsMsg = new GameObject("relicsMsg");
			try
			{
				EnginePlayer.Step();
				Assert.False(msg.achieveMsg.activeSelf);

				// Goal of 201 is one dragon; an achievement without a table row is never marked.
				DataPort.Load(JsonMapper.ToObject(@"{""user_achieve"":[{""id"":5,""uid"":7,""aid"":201,""type"":2,""progress"":1,""status"":0},
					{""id"":6,""uid"":7,""aid"":999,""type"":9,""progress"":99,""status"":0}]}"));
				Assert.Equal(1, DataPort.achieve.GetUserAchieve(5).status);
				Assert.Equal(0, DataPort.achieve.GetUserAchieve(6).status);
				Assert.True(DataPort.achieve.isAchieveComplete);
				Assert.True(msg.achieveMsg.activeSelf);
			}
			finally
			{
				UnityEngine.Object.Destroy(msg.achieveMsg);
				UnityEngine.Object.Destroy(msg.relicsMsg);
				UnityEngine.Object.Destroy(msg.gameObject);
				EnginePlayer.Step();
			}
		}
	}
}

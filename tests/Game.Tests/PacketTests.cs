/*
 * Round-trips packets through the same sealing and framing the network client uses, with no
 * socket. A SendPacket is encrypted and given its header, then copied to a wire buffer that a test
 * may alter. That buffer is loaded into a ReceivePacket, which checks and decrypts it. The tests
 * cover each primitive and serializable value, a payload that fills the default buffer, event and
 * item tables, and a one-bit change that must be refused.
 */
using System;
using Server;
using VallaDor;
using Xunit;

[Collection("Server")]	// the event table is the client's own, which a login fills
public class PacketTests
{
	// Seals a packet as NetClient.Send does and frames it as NetClient.ReceiveCallback does.
	static ReceivePacket Transfer(SendPacket sent, Action<byte[]> tamper = null)
	{
		sent.WriteHeaderWithEncrypt();
		// The wire copy is GetBufferSize long, so it holds the header, the payload and any
		// padding.
		byte[] wire = new byte[sent.GetBufferSize()];
		Array.Copy(sent.GetBuffer(), wire, wire.Length);
		// A tamper callback may change the sealed bytes before they are read.
		tamper?.Invoke(wire);
		ReceivePacket received = ReceivePacket.Create();
		received.Init();
		// The frame's length is the ushort in the first two bytes, the same length the receiver
		// frames by.
		received.SetBuffer(wire, 0, BitConverter.ToUInt16(wire, 0));
		// This throws on a wire whose check fails.
		received.ReadHeaderWithDecrypt();
		return received;
	}

	[Fact]
	public void EveryKindOfValueComesBackThroughCipherAndChecksum()
	{
		DateTime when = new DateTime(2014, 5, 6, 7, 8, 9);
		Guid guid = Guid.NewGuid();
		ScheduleDateTime schedule = new ScheduleDateTime();
		schedule.m_type = ScheduleDateTime.Type.Weekly;
		schedule.m_start = when;
		schedule.m_end = when.AddHours(3);
		MissionData mission = new MissionData();
		mission.SetInfo(136, MissionData.Type.Once, "튜토리얼", "desc", true, -1, MissionData.Condition.TUTORIAL_ALL, 1, new PresentInfo(PresentInfo.Type.Cash, 0, 5), schedule, -1, false);
		InviteEventData invites = new InviteEventData();
		invites.Insert(Guid.Empty, "a");
		invites.Insert(Guid.Empty, "b");

		SendPacket sent = SendPacket.Create();
		sent.SetID((ushort)GameClientProtocol.MISSION_INFO);
		sent.Write((byte)200); sent.Write((short)-3); sent.Write(123456); sent.Write(-9876543210L);
		// A null string is written here and comes back as an empty one.
		sent.Write(1.5f); sent.Write(2.25); sent.Write(true); sent.Write("하트 heart"); sent.Write((string)null);
		// MissionData and InviteEventData are written through their own serializers.
		sent.Write(guid); sent.Write(when); sent.Write(mission); sent.Write(invites);

		ReceivePacket got = Transfer(sent);
		Assert.Equal((ushort)GameClientProtocol.MISSION_INFO, got.GetID());
		Assert.Equal(200, got.ReadByte()); Assert.Equal(-3, got.ReadInt16()); Assert.Equal(123456, got.ReadInt32());
		Assert.Equal(-9876543210L, got.ReadInt64()); Assert.Equal(1.5f, got.ReadFloat()); Assert.Equal(2.25, got.ReadDouble());
		Assert.True(got.ReadBoolean()); Assert.Equal("하트 heart", got.ReadString()); Assert.Equal("", got.ReadString());
		Assert.Equal(guid, got.ReadGuid()); Assert.Equal(when, got.ReadDateTime());
		MissionData gotMission = new MissionData();
		got.Read(gotMission);
		Assert.Equal(136, gotMission.m_id);
		Assert.Equal("튜토리얼", gotMission.m_name);
		Assert.Equal(PresentInfo.Type.Cash, gotMission.m_presentInfo.m_type);
		Assert.Equal(5, gotMission.m_presentInfo.m_count);
		Assert.Equal(ScheduleDateTime.Type.Weekly, gotMission.m_schedule.m_type);
		// The weekly window runs 3 hours from its start. One week and one hour later, 2 hours
		// remain.
		Assert.Equal(TimeSpan.FromHours(2), gotMission.m_schedule.RemainDateTime(when.AddDays(7).AddHours(1)));
		InviteEventData gotInvites = new InviteEventData();
		got.Read(gotInvites);
		// Both invites come back in the order they were inserted.
		Assert.Equal(new[] { "a", "b" }, gotInvites.m_inviteList);
	}

	[Fact]
	public void PacketFillingItsBufferIsPaddedPastItAndComesBack()
	{
		SendPacket sent = SendPacket.Create();
		sent.SetID((ushort)GameClientProtocol.CHECK_ALIVE);
		byte[] payload = new byte[Packet.m_defaultBufferSize - 12];	// 1020 bytes in all, padded to 1026
		// Each byte holds its index modulo 256, so any shift or loss shows in the comparison.
		for (int i = 0; i < payload.Length; ++i) payload[i] = (byte)i;
		sent.Write(payload);

		Assert.Equal(payload, Transfer(sent).ReadBytes(payload.Length));
	}

	static SendPacket PacketOf(params IPacketSerialize[] values)
	{
		SendPacket sent = SendPacket.Create();
		sent.SetID((ushort)GameClientProtocol.EVENT_INFO);
		foreach (IPacketSerialize value in values) sent.Write(value);
		return sent;
	}

	// The event table as EVENT_INFO brings it, its rewards numbered apart from their places in the list.
	[Fact]
	public void EventKeepsItsRewardThroughTheWire()
	{
		EventDatas table = ServerData.Instance.m_eventData;
		SendPacket rewards = PacketOf();
		// This writes a count of 2, the rewards numbered 3 and 5, then a 0, which the table's
		// reader takes after them.
		rewards.Write(2); rewards.Write(new EventReward(3)); rewards.Write(new EventReward(5)); rewards.Write(0);
		// The rewards are loaded into the client's own event table.
		Transfer(rewards).Read(table);
		// Event 1 points at reward 5, which sits at place 1 in the list.
		table.EventData.Add(new EventData(1, EventData.PeriodType.Fixed, EventData.PerformType.Once, DateTime.MinValue, DateTime.MaxValue, TimeSpan.Zero, TimeSpan.Zero, 5, 0, true));

		// The whole table is sent and read back into itself; the event must still point at reward
		// 5 and not at a list place.
		Transfer(PacketOf(table)).Read(table);
		Assert.Equal(5, table.GetEventData(1).EventReward.RewardIndex);
	}

	// An item stack as ITEM_BUY's reply brings it (Items), read and sent on again.
	[Fact]
	public void ItemsKeepTheirTypesThroughTheWire()
	{
		Items items = new Items();
		items.m_itemMap.Add(ItemData.Type.SkySpirit, new ItemInfo(new ItemData(ItemData.Type.SkySpirit, ItemData.UseType.PetLevelUp, "spirit", 10)));
		items.m_itemMap[ItemData.Type.SkySpirit].SetInfo(3);

		Items got = new Items(), again = new Items();
		Transfer(PacketOf(items)).Read(got);
		// What was read is sent again, so the read and write forms must agree.
		Transfer(PacketOf(got)).Read(again);
		// The item's type and its count of 3 survive both trips.
		Assert.Equal(3, again.GetItemData(ItemData.Type.SkySpirit).m_count);
	}

	[Fact]
	public void TamperedPacketIsRefused()
	{
		SendPacket sent = SendPacket.Create();
		sent.SetID((ushort)GameClientProtocol.CHECK_ALIVE);
		sent.Write((short)7);	// 10 bytes in all, no padding
		// Flipping one bit of the last byte must make the receiver refuse the packet.
		Assert.Throws<InvalidPacketException>(() => Transfer(sent, wire => wire[9] ^= 0x01));
	}
}

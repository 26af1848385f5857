/*
 * A weighted reward table with its own index. Each Reward pairs a probability weight with a
 * PresentInfo, and RewardPick chooses one from a single random draw. The packet holds an Int16
 * index and an Int32 count. For each reward it then holds a double weight followed by that
 * reward's PresentInfo.
 */
using System;
using System.Collections.Generic;

namespace Server
{
	public class EventReward : VallaDor.IPacketSerialize
	{
		public class Reward : VallaDor.IPacketSerialize
		{
			double		m_rewardProbability;
			PresentInfo	m_rewardData;
			
			public Reward()
			{
			}
			
			public Reward(double rewardProbability, PresentInfo rewardData)
			{
				m_rewardProbability = rewardProbability;
				m_rewardData = rewardData;
			}
			
			public double RewardProbability
			{
				get
				{
					return m_rewardProbability;
				}
			}
			
			public PresentInfo RewardData
			{
				get
				{
					return m_rewardData;
				}
			}
			
			public void WriteToPacket(VallaDor.SendPacket packet)
			{
				packet.Write(m_rewardProbability);
				packet.Write(m_rewardData);
			}
			
			public void ReadFromPacket(VallaDor.ReceivePacket packet)
			{
				m_rewardProbability = packet.ReadDouble();
				// A new PresentInfo is created on each read, so a PresentInfo held from before is
				// not modified.
				m_rewardData = new PresentInfo();
				m_rewardData.ReadFromPacket(packet);
			}
		};
		
		short m_rewardIndex;
		List<Reward> m_reward = new List<Reward>();
		
		public EventReward()
		{
		}
		
		public EventReward(short rewardIndex)
		{
			m_rewardIndex = rewardIndex;
		}
		
		public short RewardIndex
		{
			get
			{
				return m_rewardIndex;
			}
			set
			{
				m_rewardIndex = value;
			}
		}
		
		public void RewardAdd(double rewardProbability, PresentInfo rewardData)
		{
			m_reward.Add(new Reward(rewardProbability, rewardData));
		}
		
		public PresentInfo RewardPick()
		{
			// The draw walks the list and subtracts each weight it passes. With weights 0.2, 0.5
			// and 0.3, a draw of 0.6 skips the first (leaving 0.4) and picks the second. If the
			// draw is not below the total of all weights, the method returns null.
			double probability = VallaDor.Randomize.RandomDouble();
			
			foreach(Reward reward in m_reward)
			{
				if(probability < reward.RewardProbability)
				{
					return reward.RewardData;
				}
				else
				{
					probability -= reward.RewardProbability;
				}
			}
			
			return null;
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(m_rewardIndex);
			packet.Write(m_reward.Count);
			
			foreach(Reward reward in m_reward)
			{
				packet.Write(reward);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			m_rewardIndex = packet.ReadInt16();

			m_reward.Clear();
				
			int numReward = packet.ReadInt32();
			for(int i = 0; i < numReward; ++i)
			{
				Reward reward = new Reward();
				
				reward.ReadFromPacket(packet);
				
				m_reward.Add(reward);
			}
		}
	}
}

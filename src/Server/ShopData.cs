/*
 * Holds the shop's catalog: cash items per platform, a filtered display copy of them, platform
 * entries, coin items and heart items, each loaded from and written to packets as a count followed
 * by entries. Separate methods return fixed price tables that map a coin, heart or cash type to
 * what is paid and what is received, reporting false for unknown types. Index getters bounds-check
 * the platform and item indexes and return null or zero when out of range.
 */
using UnityEngine;
using System.Collections.Generic;
using VallaDor;

namespace Server
{
	// =================================================================================
	// 상점의 데이터를 가지는 클래스
	// =================================================================================
	public class ShopData
	{
		/// <summary>
		/// The outer index is the cash platform and the inner index the cash type, as GetCash uses
		/// them.
		/// </summary>
		public List<List<Cash>> m_cash = new List<List<Cash>>();		//전체 캐쉬 데이터
		/// <summary>
		/// Same platform layout as m_cash but holding only entries with CashEnable and CashDisplay
		/// set, sorted by CashOrder ascending.
		/// </summary>
		public List<List<Cash>> m_cashDisplay = new List<List<Cash>>();	//에디터에서 설정한 displayIndex순서대로 정렬됨.
																		//IAP를 뺀 결재 캐쉬와 무료 캐쉬
		public List<CashPlatform>	m_cashPlatform = new List<CashPlatform>();
		public List<Coin> 	m_coin = new List<Coin>();
		public List<Heart>	m_heart = new List<Heart>();

		#region 퍼블릭 메서드
		/// <summary>
		/// Fixed coin table; for example COIN_DISCOUNT costs 50 cash for 55000 coins, 1100 per cash
		/// against 1000 for COIN_NORMAL. Unknown types return false with both outputs left at 0.
		/// </summary>
		public bool GetCoinShop(byte coinType, out int useCash, out long getCoin)
		{
			// 지불되는 캐쉬와 얻는 코인 셋팅
			useCash = 0;
			getCoin = 0;
			switch (coinType)
			{
			case (byte)Coin.TYPE.COIN_NORMAL:
				useCash = 10;
				getCoin = 10000;
				break;
			case (byte)Coin.TYPE.COIN_DISCOUNT:
				useCash = 50;
				getCoin = 55000;
				break;
			case (byte)Coin.TYPE.COIN_DISCOUNT2:
				useCash = 110;
				getCoin = 132000;
				break;
			case (byte)Coin.TYPE.COIN_DISCOUNT3:
				useCash = 240;
				getCoin = 312000;
				break;
			case (byte)Coin.TYPE.COIN_DISCOUNT4:
				useCash = 480;
				getCoin = 720000;
				break;
			default:
				return false;
			}

			return true;
		}

		/// <summary>
		/// Fixed heart table; HEART_DISCOUNT4 gives 150 hearts for 100 cash, while HEART_NORMAL
		/// gives 5 for 5. Unknown types return false with both outputs at 0.
		/// </summary>
		public bool GetHeartShop(byte heartType, out int useCash, out int getHeart)
		{
			// 지불되는 캐쉬와 얻는 하트 셋팅
			useCash = 0;
			getHeart = 0;
			switch (heartType)
			{
			case (byte)Heart.TYPE.HEART_NORMAL:
				useCash = 5;
				getHeart = 5;
				break;
			case (byte)Heart.TYPE.HEART_DISCOUNT:
				useCash = 10;
				getHeart = 11;
				break;
			case (byte)Heart.TYPE.HEART_DISCOUNT2:
				useCash = 20;
				getHeart = 24;
				break;
			case (byte)Heart.TYPE.HEART_DISCOUNT3:
				useCash = 50;
				getHeart = 65;
				break;
			case (byte)Heart.TYPE.HEART_DISCOUNT4:
				useCash = 100;
				getHeart = 150;
				break;
			default:
				return false;
			}
			return true;
		}

		/// <summary>
		/// Maps a cash type and currency code to the real-money price and the cash granted; for
		/// example CASH_DISCOUNT2 in USD costs 9.99 for 120 cash. Codes other than KRW, USD and
		/// CNY, and types missing from a currency's table, return false with the outputs left at 0.
		/// </summary>
		public bool GetCashShop(byte cashType, string currency, out double useRealMoney, out int getCash)
		{
			// 지불되는 현금과 얻는 캐쉬 셋팅(google)
			useRealMoney = 0;
			getCash = 0;
			// 국내/해외 버전
			if(currency == "KRW")
			{
				switch (cashType)
				{
				case (byte)Cash.TYPE.CASH_NORMAL:
					useRealMoney = 1100;
					getCash = 10;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT:
					useRealMoney = 5500;
					getCash = 55;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT2:
					useRealMoney = 11000;
					getCash = 120;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT3:
					useRealMoney = 29700;
					getCash = 360;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT4:
					useRealMoney = 49500;
					getCash = 675;
					break;
				default:
					return false;
				}
			}
			else if(currency == "USD")
			{
				switch (cashType)
				{
				case (byte)Cash.TYPE.CASH_NORMAL:
					useRealMoney = 0.99;
					getCash = 10;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT:
					useRealMoney = 4.99;
					getCash = 55;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT2:
					useRealMoney = 9.99;
					getCash = 120;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT3:
					useRealMoney = 29.99;
					getCash = 360;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT4:
					useRealMoney = 49.99;
					getCash = 675;
					break;
				default:
					return false;
				}
			}
			else if(currency == "CNY")
			{
				// The CNY table stops at CASH_DISCOUNT3, so CASH_DISCOUNT4 falls to default and
				// returns false here.
				switch (cashType)
				{
				case (byte)Cash.TYPE.CASH_NORMAL:
					useRealMoney = 4;
					getCash = 5;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT:
					useRealMoney = 6;
					getCash = 10;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT2:
					useRealMoney = 15;
					getCash = 25;
					break;
				case (byte)Cash.TYPE.CASH_DISCOUNT3:
					useRealMoney = 30;
					getCash = 50;
					break;
				default:
					return false;
				}
			}
			else 
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The platform enum's integer value is used directly as the list index; values outside the
		/// loaded list give null.
		/// </summary>
		public	CashPlatform	GetCashPlatform(CashPlatform.Platform platform)
		{
			if( ((int)platform >= 0) && ((int)platform < m_cashPlatform.Count) )
				return	m_cashPlatform[(int)platform];
			
			return	null;
		}

		public Cash GetCash( byte cashPlatform, byte cashType)
		{
			// A byte is never negative, so only the upper bound can reject an index.
			if(cashPlatform < 0 || cashPlatform >= m_cash.Count)
				return null;
			
			if(cashType < 0 || cashType >= m_cash[cashPlatform].Count)
				return null;
			
			return m_cash[cashPlatform][cashType];
		}

		public	Cash GetCashDisplay(	byte cashPlatform,
										byte cashIndex)
		{
			if(cashPlatform < 0 || cashPlatform >= m_cashDisplay.Count)
				return null;
			if( (cashIndex >= 0) && (cashIndex < m_cashDisplay[cashPlatform].Count) )
			{
				return m_cashDisplay[cashPlatform][cashIndex];
			}
			
			return null;
		}
		public int GetCashDisplayCount(byte cashPlatform)
		{
			// Returns 0 for an unknown platform, so a caller looping up to this count reads
			// nothing.
			if(cashPlatform < 0 || cashPlatform >= m_cashDisplay.Count)
				return 0;
			return m_cashDisplay[cashPlatform].Count;
		}

		public Coin GetCoin( byte coinType)
		{
			if(coinType < 0 || coinType >= m_coin.Count)
				return null;
			
			return m_coin[coinType];
		}
		
		public Heart GetHeart(byte heartType)
		{
			if(heartType < 0 || heartType >= m_heart.Count)
				return null;
			
			return m_heart[heartType];
		}

		public void PlatformWriteToPacket(SendPacket packet)
		{
			// Counts here are 32-bit, matching the ReadInt32 in PlatformReadFromPacket.
			packet.Write(m_cashPlatform.Count);
			foreach (CashPlatform cashPlatform in m_cashPlatform)
			{
				packet.Write(cashPlatform);
			}
		}
		
		public void PlatformReadFromPacket(ReceivePacket packet)
		{
			m_cashPlatform.Clear();
			int cnt = packet.ReadInt32();
			for (int i = 0; i < cnt; ++i)
			{
				CashPlatform cashPlatform = new CashPlatform();
				packet.Read(cashPlatform);
				m_cashPlatform.Add(cashPlatform);
			}
		}

		public void CashWriteToPacket(SendPacket packet)
		{
			packet.Write(m_cash.Count);
			foreach (List<Cash> cashList in m_cash)
			{
				packet.Write(cashList.Count);
				foreach (Cash cash in cashList)
				{
					packet.Write(cash);
				}
			}
		}
		
		/// <summary>
		/// Rebuilds m_cash and m_cashDisplay together, so after this call their outer lists hold
		/// the same number of platforms.
		/// </summary>
		public void CashReadFromPacket(ReceivePacket packet)
		{
			m_cash.Clear();
			m_cashDisplay.Clear();
			int cnt = packet.ReadInt32();
			for (int i = 0; i < cnt; ++i)
			{
				m_cash.Add(new List<Cash>());
				m_cashDisplay.Add(new List<Cash>());
				int cnt2 = packet.ReadInt32();
				for (int j = 0; j < cnt2; ++j)
				{
					Cash cash = new Cash();
					packet.Read(cash);
					m_cash[i].Add(cash);
					// Only entries both enabled and marked for display are copied into the display
					// list; the full list keeps every entry.
					if( (cash.CashEnable == true) && (cash.CashDisplay == true) )
					{
						m_cashDisplay[i].Add(cash);
					}
				}
			}

			// Orders by CashOrder ascending, so an entry with order 1 comes before one with order
			// 3; List.Sort is unstable, so equal orders may swap.
			System.Comparison<Cash> cashCompare = delegate(Cash lhs, Cash rhs) {
				if(lhs.CashOrder < rhs.CashOrder)
					return -1;
				else if(lhs.CashOrder > rhs.CashOrder)
					return 1;
				else
					return 0;
			};	// end of delegate ...

			foreach (List<Cash> cashList in m_cashDisplay)
			{
				cashList.Sort(cashCompare);
			}	// end of foreach ()
		}

		public void CoinWriteToPacket(SendPacket packet)
		{
			packet.Write(m_coin.Count);
			foreach (Coin coin in m_coin)
			{
				packet.Write(coin);
			}
		}
		
		public void CoinReadFromPacket(ReceivePacket packet)
		{
			// Each loader clears its list first, so a read replaces that part of the catalog
			// rather than adding to it.
			m_coin.Clear();
			int cnt = packet.ReadInt32();
			for (int i = 0; i < cnt; ++i)
			{
				Coin coin = new Coin();
				packet.Read(coin);
				m_coin.Add(coin);
			}
		}

		public void HeartWriteToPacket(SendPacket packet)
		{
			packet.Write(m_heart.Count);
			foreach (Heart heart in m_heart)
			{
				packet.Write(heart);
			}
		}
		
		public void HeartReadFromPacket(ReceivePacket packet)
		{
			m_heart.Clear();
			int cnt = packet.ReadInt32();
			for (int i = 0; i < cnt; ++i)
			{
				Heart heart = new Heart();
				packet.Read(heart);
				m_heart.Add(heart);
			}
		}
		#endregion
	}
}

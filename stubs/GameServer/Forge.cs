// Stand-in for the game server: the forge (J23), paid in melt points. The normal forge offers one
// piece or item at a time (3 free refreshes, then 20 diamonds each); the mystery forge a fixed
// choice of strong pieces for the hero's career; the soul forge soul stones, 5 times.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        public int ForgeOfferId;
        /// <summary>The offered piece when the normal forge offers equipment (its attributes are shown before it is made).</summary>
        public INFO_EQUIP ForgeOfferPiece;
        public int ForgeRefreshes;
        public byte ForgeFreeRefreshes = 3;
        public byte SoulForgesLeft = 5;
    }

    public static class Forge
    {
        const int SpecialCost = 800;
        const int SoulCost = 300;
        const int SoulStones = 5;
        const int RefreshDiamonds = 20;

        /// <summary>The normal forge's offers in turn: body parts and qualities of the hero's career (2 C Q PP), and a gem.</summary>
        static readonly int[] s_normal = { 201, 302, 303, 10041, 401, 304 };

        [Request]
        static void NormalGet(Session session, C2W_MAKE_NORMAL_GET request)
        {
            Role role = session.Role;
            if (request.refresh == 1 || role.ForgeOfferId == 0)
            {
                if (role.ForgeOfferId != 0 && role.ForgeFreeRefreshes > 0)
                {
                    role.ForgeFreeRefreshes--;
                }
                else if (role.ForgeOfferId != 0 && !role.Pay(2, RefreshDiamonds))
                {
                    return;
                }
                NextOffer(role);
            }
            SendOffer(session);
        }

        static void NextOffer(Role role)
        {
            int id = s_normal[role.ForgeRefreshes++ % s_normal.Length];
            role.ForgeOfferId = id < 10000 ? 20000 + role.Career * 1000 + id : id;
            role.ForgeOfferPiece = id < 10000 ? role.NewEquip(role.ForgeOfferId) : null;
        }

        static void SendOffer(Session session)
        {
            Role role = session.Role;
            short cost = (short)R2ConfigBase<int, R2CfgItem>.dataMap[role.ForgeOfferId].price;
            if (role.ForgeOfferPiece != null)
            {
                session.Send(new W2C_MAKE_NORMAL_REFRESH_EQUIP { cost = cost, equip = role.ForgeOfferPiece, freeMakeCount = role.ForgeFreeRefreshes, needDiamond = RefreshDiamonds });
            }
            else
            {
                session.Send(new W2C_MAKE_NORMAL_REFRESH_ITEM { cost = cost, freeMakeCount = role.ForgeFreeRefreshes, itemId = (short)role.ForgeOfferId, needDiamond = RefreshDiamonds });
            }
        }

        /// <summary>Makes the offer for its price in melt points; the next offer follows.</summary>
        [Request]
        static void Normal(Session session, C2W_MAKE_NORMAL request)
        {
            Role role = session.Role;
            int cost = role.ForgeOfferId == 0 ? 0 : R2ConfigBase<int, R2CfgItem>.dataMap[role.ForgeOfferId].price;
            if (role.ForgeOfferId == 0 || role.Melt < cost)
            {
                session.Send(new W2C_MAKE_NORMAL { result = 0 });
                return;
            }
            role.AddMelt(-cost);
            if (role.ForgeOfferPiece != null)
            {
                role.Equips.Add(role.ForgeOfferPiece);
                role.Push(new W2C_EQUIP_BAG_UPDATE { op = 1, upArray = new List<INFO_EQUIP> { role.ForgeOfferPiece } });
            }
            else
            {
                role.Give(role.ForgeOfferId, 1);
            }
            session.Send(new W2C_MAKE_NORMAL { result = 1 });
            NextOffer(role);
            SendOffer(session);
        }

        static List<short> SpecialOffer(Role role)
        {
            return new[] { 304, 401, 403, 501 }.Select(id => (short)(20000 + role.Career * 1000 + id)).ToList();
        }

        [Request]
        static void SpecialRefresh(Session session, C2W_MAKE_SPECIAL_REFRESH request)
        {
            session.Send(new W2C_MAKE_SPECIAL_REFRESH { cost = SpecialCost, itemId = SpecialOffer(session.Role) });
        }

        [Request]
        static void Special(Session session, C2W_MAKE_SPECIAL request)
        {
            Role role = session.Role;
            bool made = SpecialOffer(role).Contains(request.itemId) && role.Melt >= SpecialCost;
            if (made)
            {
                role.AddMelt(-SpecialCost);
                role.Give(request.itemId, 1);
            }
            session.Send(new W2C_MAKE_SPECIAL { result = (byte)(made ? 1 : 0) });
        }

        [Request]
        static void SoulRefresh(Session session, C2W_MAKE_SOUL_REFRESH request)
        {
            session.Send(new W2C_MAKE_SOUL_REFRESH { cost = SoulCost, itemId = GameData.soulID, makeCount = session.Role.SoulForgesLeft });
        }

        [Request]
        static void Soul(Session session, C2W_MAKE_SOUL request)
        {
            Role role = session.Role;
            bool made = role.SoulForgesLeft > 0 && role.Melt >= SoulCost;
            if (made)
            {
                role.AddMelt(-SoulCost);
                role.Give(GameData.soulID, SoulStones);
                role.SoulForgesLeft--;
            }
            session.Send(new W2C_MAKE_SOUL { result = (byte)(made ? 1 : 0) });
            SoulRefresh(session, request: null);
        }
    }
}

// Stand-in for the game's login and game server
using System;
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    /// <summary>A character connected to the game port: its account and its socket.</summary>
    public class Session
    {
        public readonly Account Account;
        public readonly PacketConnection Connection;

        public Session(Account account, PacketConnection connection)
        {
            Account = account;
            Connection = connection;
        }

        /// <summary>
        /// A command with its arguments: the args as vars first..fifth of a data packet, then the
        /// command, which pops them with GlobalVar.PopMyVar.
        /// </summary>
        public void SendCommand(PacketCommandID command, params long[] args)
        {
            if (args.Length > 0)
            {
                List<VarDataPair> vars = new List<VarDataPair>();
                for (int i = 0; i < args.Length; ++i)
                    vars.Add(new VarDataPair { Var = (long)GlobalVar.KeyType.first + i, Value = args[i] });
                Connection.SendData(vars, VarOwnerType.VAROWNER_USER, Account.Aid);
            }
            Connection.SendCommand(command, VarOwnerType.VAROWNER_USER, Account.Aid);
        }

        public void SendSerial(PacketCommandID command, Action<COutputBuffer> write = null)
        {
            Connection.SendSerial(command, write);
        }

        /// <summary>An object of the player's nation (NATION_PAR1 1), as OnCatagorieData files it by its key var;
        /// vars too far apart for one packet's flag bits (255 bytes) go in several packets.</summary>
        public void SendNationObject(long keyVar, long objectId, SortedDictionary<long, long> vars)
        {
            SortedDictionary<long, long> part = new SortedDictionary<long, long>();
            foreach (KeyValuePair<long, long> var in vars)
            {
                if (part.Count > 0 && var.Key - part.Keys.First() >= 255 * 8)
                {
                    SendNationObjectPart(keyVar, objectId, part);
                    part = new SortedDictionary<long, long>();
                }
                part[var.Key] = var.Value;
            }
            SendNationObjectPart(keyVar, objectId, part);
        }

        private void SendNationObjectPart(long keyVar, long objectId, SortedDictionary<long, long> vars)
        {
            Connection.SendCategorized(Account.Aid, new VarDataPair { Var = (long)PlayerInfoVar.NATION_PAR1, Value = 1 },
                new VarDataPair { Var = keyVar, Value = objectId }, vars);
        }
    }

    /// <summary>Marks a GameService method (Session, CInputBuffer) that answers a serial request.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class AnswersAttribute : Attribute
    {
        public readonly PacketCommandID Command;
        public AnswersAttribute(PacketCommandID command) { Command = command; }
    }

    /// <summary>Marks a GameService method (Session) that sends its part of the player's data before GC_LOAD, lowest order first.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class OnLoadAttribute : Attribute
    {
        public readonly int Order;
        public OnLoadAttribute(int order = 0) { Order = order; }
    }

    /// <summary>Marks a GameService method (Account) that gives a new character its start; it runs under the store's lock.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class OnNewCharacterAttribute : Attribute { }
}

// Stand-in for the game's login and game server
// The server's notice: PCCOMMAND_CG_CLIENT_LOADING_COMPLETE_BIN_VAR0 (the lobby entered after the
// login) -> PCCOMMAND_GC_OPEN_NOTICE_VAR1 (the notice text, which opens g2_14), when the settings
// have a ServerNotice.
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        [Answers(PacketCommandID.PCCOMMAND_CG_CLIENT_LOADING_COMPLETE_BIN_VAR0)]
        private void AnswerLoadingComplete(Session session, CInputBuffer request)
        {
            string notice = m_settings.Get("ServerNotice");
            if (notice.Length > 0)
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_OPEN_NOTICE_VAR1, output => output.WriteUnicodeString(notice));
        }
    }
}

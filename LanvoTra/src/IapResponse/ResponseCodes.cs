/*
 * Holds fixed billing result codes as strings, to be matched as exact text: purchase outcome
 * codes, consume codes prefixed SP and purchase history codes prefixed PH.
 */
namespace IapResponse
{
    public class ResponseCodes
    {
        public const string BILLING_RESPONSE_RESULT_OK = "0000";
        public const string BILLING_RESPONSE_RESULT_USER_CANCELED = "9100";
        public const string BILLING_RESPONSE_CONSUME_SUCCESS = "SP00";
        public const string BILLING_RESPONSE_CONSUME_ITEM_LACK = "SP01";
        public const string BILLING_RESPONSE_CONSUME_NO_ITEM = "SP02";
        public const string BILLING_RESPONSE_HISTORY_SUCCESS = "PH00";
        public const string BILLING_RESPONSE_HISTORY_NO_HISTORY = "PH01";
        public const string BILLING_RESPONSE_HISTORY_EXPIRE = "PH02";
        public const string BILLING_RESPONSE_HISTORY_CANNOT_TEXT = "PH03";
    }
}

/// <summary>
/// 渠道: runtime.config's channel holds the number.
/// </summary>
public enum Channel
{
    def_google = 1,
    def_renrilio = 2,
    def_renrilio_q360 = 3,
    def_appstore = 4,
}

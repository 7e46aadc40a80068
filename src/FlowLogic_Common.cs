using Dortefen.PageFlow;
using Casual.GameCenter;
using Casual.Advertisements;

/// <summary>
///  シーン操作 画面クラス
/// </summary>
public class FlowLogic_Common : FlowBaseLogic
{
}

// Builds the screen prefabs that the page flow loads by id: the logo (UI_1000) and the opening comic (UI_1100).
using Dortefen.PageFlow;
using UnityEngine;
using static Host.Build;

namespace Host
{
	static class Screens
	{
		public static void Register()
		{
			GameObject logo = Obj("UI_1000");
			PageMultiFlowButton next = Child<PageMultiFlowButton>("Logo", logo, true, "flowLogic", Logic("FlowLogic_1000FromMulti"),
				"buttonPressSE", SoundConst.ButtonPressSE.NoSE);
			Add<LogoView>(logo, "viewMovieTime", 1f, "button", next);
			Prefab("Screen/UI/UI_1000", logo);

			// three comic pages (10 s with the transition), each sending its sound events to its own OpeningSound
			GameObject opening = Obj("UI_1100");
			Animation[] pages =
			{
				Page(opening, "Page1", true, Clip("opening_page1", 3f, 0.3f, "PlaySeZushinS", 1.8f, "PlaySeExclamation")),
				Page(opening, "Page2", false, Clip("opening_page2", 3f, 0.5f, "PlaySeUpper", 2f, "PlaySeDowner")),
				Page(opening, "Page3", false, Clip("opening_page3", 3.5f, 0.5f, "PlaySeZushinL", 2.5f, "PlaySeBlink")),
			};
			PageFlowButton end = Child<PageFlowButton>("NextButton", opening, true, "nextSceenId", "2000", "flowLogic", Logic("FlowLogic_2000"),
				"buttonPressSE", SoundConst.ButtonPressSE.NoSE);
			GameObject skip = Obj("SkipButton", opening);
			Add<PageFlowLongPressButton>(skip, "nextSceenId", "2000", "flowLogic", Logic("FlowLogic_2000"));
			Add<OfficialModeInActive>(skip);
			Add<ViewOpening>(opening, "animetions", pages, "button", end);
			Prefab("Screen/UI/UI_1100", opening);
		}

		static Animation Page(GameObject opening, string name, bool active, AnimationClip clip)
		{
			GameObject page = Obj(name, opening, active);
			Add<OpeningSound>(page);
			return Add<Animation>(page, "clip", clip);
		}
	}
}

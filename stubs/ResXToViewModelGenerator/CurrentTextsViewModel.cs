// Stand-in for what MrMeeseeks.ResXToViewModelGenerator generates from Texts.resx (the package is not served).
using System.Resources;

namespace MrMeeseeks.ResXToViewModelGenerator
{
    public class CurrentTextsViewModel : ICurrentTextsViewModel, ITexts
    {
        #region CurrentTexts

        public ITexts CurrentTexts => this;

        public string loginscreen_session_expired => resourceManager.GetString(nameof(loginscreen_session_expired));

        #endregion

        #region Fields

        private readonly ResourceManager resourceManager = new ResourceManager("DeepL.Models.Account.Texts", typeof(CurrentTextsViewModel).Assembly);

        #endregion
    }
}

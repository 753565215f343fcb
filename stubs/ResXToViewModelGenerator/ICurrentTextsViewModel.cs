// Stand-in for what MrMeeseeks.ResXToViewModelGenerator generates from Texts.resx (the package is not served).
namespace MrMeeseeks.ResXToViewModelGenerator
{
    public interface ICurrentTextsViewModel
    {
        ITexts CurrentTexts { get; }
    }
}

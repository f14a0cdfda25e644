/*
 * Holds the title and body text shown in an info window, such as ipconfig output, and notifies
 * bound views when either changes.
 */
using System.Reactive;
using ReactiveUI;

namespace SyreVik.Pages.Info;

public class InfoViewModel : ReactiveObject
{
    private string title = "";
    public string Title
    {
        get => title;
        set => this.RaiseAndSetIfChanged(ref title, value);
    }

    private string text = "";
    public string Text
    {
        get => text;
        set => this.RaiseAndSetIfChanged(ref text, value);
    }
}

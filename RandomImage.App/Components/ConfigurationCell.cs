/*
 * Renders one Material layout-grid cell with a subtitle heading above two Material text fields,
 * one for a minimum and one for a maximum. The caller passes in each field's input as a render
 * fragment. This component wraps each input with a floating label that reads "Min" or "Max"
 * followed by Modifier. The parent therefore owns the inputs and their values, while this class
 * only supplies the surrounding markup.
 */
using Microsoft.AspNetCore.Blazor;
using Microsoft.AspNetCore.Blazor.Components;
using Microsoft.AspNetCore.Blazor.RenderTree;

namespace RandomImage.App.Components
{
    public class ConfigurationCell : BlazorComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);

            // Each sequence number is a constant tied to its position in this method, which lets
            // the renderer match frames between renders, so any added frame needs its own unused
            // number.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mdc-layout-grid__cell");
            builder.AddContent(2, "\n    ");
            builder.OpenElement(3, "h6");
            builder.AddAttribute(4, "class", "mdc-typography--subtitle1");
            builder.AddContent(5, Heading);
            builder.CloseElement();
            builder.AddContent(6, "\n    ");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "mdc-text-field");
            // The data-mdc-auto-init attribute lets the Material Components auto-init script
            // attach an MDCTextField here, which floats the label and animates the line ripple.
            builder.AddAttribute(9, "data-mdc-auto-init", "MDCTextField");
            builder.AddContent(10, "\n        ");
            builder.AddContent(11, MinInput);
            builder.AddContent(12, "\n        ");
            builder.OpenElement(13, "label");
            builder.AddAttribute(14, "class", "mdc-floating-label");
            // The label targets an id built from Heading, so Heading "Size" gives "Size-min", and
            // the MinInput fragment must render an element with that id for the label to attach to
            // it.
            builder.AddAttribute(15, "for", Heading + "-min");
            builder.AddContent(16, "Min ");
            builder.AddContent(17, Modifier);
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n        <div class=\"mdc-line-ripple\"></div>\n    ");
            builder.CloseElement();
            builder.AddContent(19, "\n    ");

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "mdc-text-field");
            builder.AddAttribute(22, "data-mdc-auto-init", "MDCTextField");
            builder.AddContent(23, "\n        ");
            builder.AddContent(24, MaxInput);
            builder.AddContent(25, "\n        ");
            builder.OpenElement(26, "label");
            builder.AddAttribute(27, "class", "mdc-floating-label");
            // The same rule applies here with the "-max" suffix, so MaxInput's element needs the
            // id Heading + "-max".
            builder.AddAttribute(28, "for", Heading + "-max");
            builder.AddContent(29, "Max ");
            builder.AddContent(30, Modifier);
            builder.CloseElement();
            builder.AddMarkupContent(31, "\n        <div class=\"mdc-line-ripple\"></div>\n    ");
            builder.CloseElement();
            builder.AddContent(32, "\n");
            builder.CloseElement();
        }

        [Parameter] public string Heading { get; set; }
        [Parameter] public string Modifier { get; set; }
        [Parameter] public RenderFragment MinInput { get; set; }
        [Parameter] public RenderFragment MaxInput { get; set; }
    }
}

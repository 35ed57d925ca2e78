// The page's script functions, called from the pages through JSRuntime.Current.

// Sets up the Material components marked with data-mdc-auto-init.
function riInit() {
    mdc.autoInit();
}

// Shows a collapsed section's content and hides a shown one.
function riToggleCollapsible(element) {
    element.classList.toggle('ri-config__collapsible-content--expanded');
}

// Draws the picture onto the canvas at the canvas's size and downloads it as a PNG file.
function riSaveImage(svg, canvas) {
    var copy = svg.cloneNode(true);
    copy.setAttribute('width', canvas.width);
    copy.setAttribute('height', canvas.height);

    var image = new Image();
    image.onload = function () {
        var context = canvas.getContext('2d');
        context.clearRect(0, 0, canvas.width, canvas.height);
        context.drawImage(image, 0, 0);

        var link = document.createElement('a');
        link.download = 'RandomImage.png';
        link.href = canvas.toDataURL('image/png');
        link.click();
    };
    image.src = 'data:image/svg+xml;charset=utf-8,' + encodeURIComponent(new XMLSerializer().serializeToString(copy));
}

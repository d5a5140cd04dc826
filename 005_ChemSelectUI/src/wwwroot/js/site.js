// Functions the components call through IJSRuntime

function setFocusToElement(id) {
    document.getElementById(id)?.focus();
}

// Scrolls the section to the top of the scrolling container (or of the window without one)
function scrollToHeader(sectionId, containerId) {
    const section = document.getElementById(sectionId);
    const container = containerId ? document.getElementById(containerId) : null;
    if (!section) return;
    if (container)
        container.scrollTop += section.getBoundingClientRect().top - container.getBoundingClientRect().top;
    else
        section.scrollIntoView();
}

function downloadBlob(fileName, blob) {
    const url = URL.createObjectURL(blob);
    const anchor = document.createElement("a");
    anchor.href = url;
    anchor.download = fileName ?? "";
    anchor.click();
    anchor.remove();
    URL.revokeObjectURL(url);
}

async function downloadFileFromStream(fileName, streamRef) {
    const arrayBuffer = await streamRef.arrayBuffer();
    downloadBlob(fileName, new Blob([arrayBuffer]));
}

function downloadFileFromBytes(fileName, base64) {
    const bytes = Uint8Array.from(atob(base64), c => c.charCodeAt(0));
    downloadBlob(fileName, new Blob([bytes]));
}

function showModal(id) {
    bootstrap.Modal.getOrCreateInstance(document.getElementById(id)).show();
}

async function loadhtml(containerId, url) {
    const response = await fetch(url);
    document.getElementById(containerId).innerHTML = await response.text();
}

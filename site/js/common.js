// Helpers shared by the customer, project, intention and developer pages (plain script, no jQuery needed).

// A list page sets listWhere / listPage; locationUrl opens a row's page with them, so that page can lead back.
var listWhere = '', listPage = 1;
function locationUrl(page, cid, extra) {
    location.href = page + '?cid=' + cid + '&where=' + encodeURIComponent(listWhere) +
        '&pageindex=' + listPage + (extra ? '&' + extra : '');
    return false;
}

// ProjectNew, IntentionsProject: a customer from the list (hfIsInsetCust "0") or a new one ("1").
function setCustMode(isNew) {
    document.getElementById('hfIsInsetCust').value = isNew ? '1' : '0';
    document.getElementById('ddlSelectCust').style.display = isNew ? 'none' : '';
    document.getElementById('NewCustPanel').style.display = isNew ? '' : 'none';
}

// Date boxes (class "date", yyyy-MM-dd), which the code marks read-only, get the browser's date picker.
document.addEventListener('DOMContentLoaded', function () {
    var boxes = document.querySelectorAll('input.date');
    for (var i = 0; i < boxes.length; i++) {
        boxes[i].readOnly = false;
        boxes[i].type = 'date';
    }
});

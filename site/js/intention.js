// Intention projects, reminders (PopupPanel) and developer pages.
// A list page sets listWhere / listPage; locationUrl opens a row's page with them.
var listWhere = '', listPage = 1;
function locationUrl(page, cid, extra) {
    location.href = page + '?cid=' + cid + '&where=' + encodeURIComponent(listWhere) +
        '&pageindex=' + listPage + (extra ? '&' + extra : '');
    return false;
}
// New customer (hfIsInsetCust "1") or one from the list ("0").
function setCustMode(isNew) {
    $('#hfIsInsetCust').val(isNew ? '1' : '0');
    $('#newCust').toggle(isNew);
}
// The order supervisor box is read-only: ask for the name.
function pickSupervisor() {
    var s = prompt('跟单人', $('#txtOrderSupervisor').val());
    if (s !== null) $('#txtOrderSupervisor').val($.trim(s));
    return false;
}
// Edit a grid row: the hidden field takes its id, the boxes take its cells' text.
function editRow(a, hf, boxes) {
    var cells = $(a).closest('tr').children('td');
    $('#' + hf).val($(a).attr('data-cid'));
    for (var i = 0; i < boxes.length; i++) $('#' + boxes[i]).val($.trim(cells.eq(i + 1).text()));
    return false;
}
// Date boxes the code marks read-only get the browser's date picker.
$(function () {
    $('input.date').each(function () { this.removeAttribute('readonly'); this.type = 'date'; });
    // PopupPanel: tabs named by the links of #tabs; show the first.
    var tabs = $('#tabs a');
    tabs.click(function () {
        $('.tab').hide();
        $($(this).attr('href')).show();
        return false;
    });
    tabs.first().click();
});

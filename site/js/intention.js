// Intention project pages and the reminders (PopupPanel); needs jquery.js.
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
// PopupPanel: tabs named by the links of #tabs; show the first.
$(function () {
    var tabs = $('#tabs a');
    tabs.click(function () {
        $('.tab').hide();
        $($(this).attr('href')).show();
        return false;
    });
    tabs.first().click();
});

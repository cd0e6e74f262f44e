// Small helpers for the settings pages (Admin/Set/*.aspx): the edit panel and the sort box.
function showPanel(panel) { $(panel).show(); }
function hidePanel(panel) { $(panel).hide(); }

// Fills the edit panel with the row chosen in the list.
function setCutID(cid, type) {
    $('[id$=hfCurrentID]').val(cid);
    $('[id$=txtEditType]').val(type).focus();
}

// Stops a submit when the named text box is empty.
function notEmpty(id, message) {
    if ($.trim($('[id$=' + id + ']').val()) == '') { alert(message || '请输入名称！'); return false; }
    return true;
}

// Shows the sort box (the input before the number) in place of the number.
function setSort(span) {
    var box = $(span).prev('input');
    box.val($.trim($(span).text())).show().focus();
    $(span).hide();
}

// Stores the new sort number through SortHandler.ashx; kind is sourse, class, industry or grade.
function sendSort(cid, box, kind) {
    var span = $(box).next('span'), v = $.trim($(box).val());
    function done() { $(box).hide(); span.show(); }
    if (v == $.trim(span.text())) { done(); return; }
    if (!/^\d{1,9}$/.test(v)) { alert('排序请输入数字！'); done(); return; }
    $.post('SortHandler.ashx', { cid: cid, sort: v, type: kind }, function (r) {
        if (r == 'ok') span.text(v); else alert(r);
    }, 'text').fail(function (x) { alert(x.responseText || '排序修改失败！'); }).always(done);
}

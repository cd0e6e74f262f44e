// Small helpers for the project pages (Admin/Project*.aspx, Function*.aspx); locationUrl, setCustMode and the
// date boxes are in common.js.
function $id(id) { return document.getElementById(id); }

// Move the selected options between two list boxes and write the chosen list as ",id,id" into hf.
function moveItems(fromId, toId, chosenId, hfId) {
    var from = $id(fromId), to = $id(toId);
    for (var i = from.options.length - 1; i >= 0; i--) {
        var o = from.options[i];
        if (o.selected) { o.selected = false; to.appendChild(o); }
    }
    var s = '', c = $id(chosenId).options;
    for (var j = 0; j < c.length; j++) s += ',' + c[j].value;
    $id(hfId).value = s;
}

// Unselect every list box option, so that moved items post back as nothing.
function clearLists() {
    var l = document.getElementsByTagName('select');
    for (var i = 0; i < l.length; i++) if (l[i].multiple) l[i].selectedIndex = -1;
    return true;
}

function checkProject() {
    var msg = '', isNew = $id('hfIsInsetCust').value != '0';
    if (!isNew && $id('ddlSelectCust').value == '0') msg = '请选择客户';
    else if (isNew && $id('txtCustName').value == '') msg = '请填写客户名称';
    else if ($id('txtPName').value == '') msg = '请填写项目名称';
    else if (!/^\d+$/.test($id('txtAmount').value)) msg = '项目金额请填写整数';
    else if (!/^\d+$/.test($id('txtRebateBudget').value)) msg = '返点预算请填写整数';
    if (msg != '') { alert(msg); return false; }
    return clearLists();
}

// One more attachment box.
function addFile(divId) {
    var d = $id(divId), f = document.createElement('input');
    f.type = 'file'; f.name = 'file' + (d.getElementsByTagName('input').length + 1);
    d.appendChild(document.createElement('br')); d.appendChild(f);
}

// ProjectList: the row links, through locationUrl with the page's listWhere / listPage.
function newFunction(cid) { locationUrl('FunctionNew.aspx', cid); }
function editPayment(cid) { locationUrl('ProjectEditPayment.aspx', cid, 's=l'); }
function showFunPanel(cid) {
    var p = $id('fun' + cid);
    p.style.display = p.style.display == 'none' ? '' : 'none';
}

// ProjectPayment: choose the project to record a payment for.
function setPayment(a, cid) {
    $id('hfPaymentID').value = cid;
    $id('litPName').textContent = a.getAttribute('data-name');
    if ($id('txtIDate').value == '') $id('txtIDate').value = new Date().toISOString().substring(0, 10);
    $id('PaymentPanel').style.display = '';
}

// ProjectEditPayment: choose the payment to edit.
function setEditPayment(a, cid, amount) {
    $id('hfEditID').value = cid;
    $id('txtAmount').value = amount;
    $id('txtBeizhu').value = a.getAttribute('data-bz');
    $id('EditPanel').style.display = '';
}

// FunctionCodeList: choose the code package to replace.
function setRep(cid) {
    $id('hfEditID').value = cid;
    $id('RepPanel').style.display = '';
}

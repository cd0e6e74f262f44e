// NewCustomerList（需 jquery.js）：客户表格，数据经 cfg.url 的处理程序分页、查询、新增、修改、删除
function custGrid(cfg) {
    var cols = [['CustName', '客户名'], ['LinkMan', '联系人'], ['LinkManPhone', '联系人电话'], ['CustPhone', '电话'],
        ['CustQQ', 'QQ'], ['CustWW', '旺旺'], ['CustEMAIL', 'EMAIL'], ['CustUrl', '网址'], ['City', '城市'],
        ['CustAddress', '地址'], ['CustClass', '类型', 'sel'], ['CustGrade', '评级', 'sel'], ['CustIndustry', '行业', 'sel'],
        ['CustSourse', '来源', 'sel'], ['Sales', '销售', 'sel'], ['IDate', '录入日期', 'date']];
    var terms = typeof cfg.term == 'string' ? JSON.parse(cfg.term) : cfg.term;
    var state = { pageindex: 1, column: '', term: '', value: '' }, $g = $('#grid'), $p = $('#editPanel');

    function input(c) {
        if (c[2] == 'sel') return $('<select/>').html($('#opt_' + c[0]).html());
        return $('<input/>').attr('type', c[2] == 'date' ? 'date' : 'text');
    }
    function send(data, done) {
        $.post(cfg.url, data, function (r) { if (r.msg) alert(r.msg); if (r.ok) done(r); }, 'json')
            .fail(function () { alert('请求失败！'); });
    }
    function load(oper) {
        send($.extend({ oper: oper, pagesize: cfg.pagesize }, state), function (r) {
            var t = $('<table border="1" cellspacing="0" cellpadding="3"/>').css('font-size', cfg.tablefontsize + 'px');
            var h = $('<tr><th></th></tr>').appendTo(t);
            $.each(cols, function (i, c) { h.append($('<th/>').text(c[1])); });
            h.append('<th></th>');
            $.each(r.rows, function (i, row) {
                var tr = $('<tr/>').append($('<td/>').append($('<input type="checkbox"/>').val(row.CID))).appendTo(t);
                $.each(cols, function (j, c) { tr.append($('<td/>').text(row[c[0]] == null ? '' : row[c[0]])); });
                tr.append($('<td/>').append($('<a href="#">编辑</a>').click(function () { edit(row); return false; })));
            });
            var pages = Math.max(1, Math.ceil(r.count / cfg.pagesize)), pg = $('<div/>');
            state.pageindex = r.pageindex;
            $.each([[1, '首页'], [r.pageindex - 1, '上一页'], [r.pageindex + 1, '下一页'], [pages, '尾页']], function (i, l) {
                pg.append($('<a href="#"/>').text(l[1]).click(function () {
                    state.pageindex = Math.min(Math.max(l[0], 1), pages); load(cfg.pager); return false;
                }), ' ');
            });
            $g.empty().append(t, pg.append('第 ' + r.pageindex + '/' + pages + ' 页 共 ' + r.count + ' 条'));
        });
    }
    function edit(row) {
        $p.data('cid', row ? row.CID : '').show().find('[name]').each(function () {
            var v = row ? row[this.name] : '';
            if (this.tagName == 'SELECT')
                $(this).val($(this).find('option').filter(function () { return $(this).text() == v; }).val() || '');
            else $(this).val(v == null ? '' : v);
        });
    }

    // 查询条件：列、条件、值
    var $col = $('#qColumn'), $term = $('#qTerm');
    $.each(cols, function (i, c) { $col.append($('<option/>').val(i).text(c[1])); });
    $col.change(function () {
        var c = cols[$col.val()], list = c[2] == 'sel' ? terms.slice(0, 2) : c[2] == 'date'
            ? [{ text: '等于', value: cfg.equals }, { text: '早于', value: cfg.lessthen }, { text: '晚于', value: cfg.greaterthen }] : terms;
        $term.empty();
        $.each(list, function (i, t) { $term.append($('<option/>').val(t.value).text(t.text)); });
        $('#qValue').replaceWith(input(c).attr('id', 'qValue'));
    }).change();
    $('#btnQuery').click(function () {
        state = { pageindex: 1, column: cols[$col.val()][0], term: $term.val(), value: $('#qValue').val() };
        load(cfg.select);
    });
    $('#btnAll').click(function () { state = { pageindex: 1, column: '', term: '', value: '' }; load(cfg.pager); });

    // 新增、编辑、删除
    $.each(cols, function (i, c) { $p.find('.fields').append($('<label/>').text(c[1] + '：').append(input(c).attr('name', c[0])), ' '); });
    $('#btnNew').click(function () { edit(null); });
    $('#btnCancel').click(function () { $p.hide(); });
    $('#btnSave').click(function () {
        var cid = $p.data('cid'), data = $p.find('[name]').serialize() + '&oper=' + (cid ? cfg.update + '&CID=' + cid : cfg.insert);
        send(data, function () { $p.hide(); load(cfg.pager); });
    });
    $('#btnDelete').click(function () {
        var ids = $g.find(':checked').map(function () { return this.value; }).get().join(',');
        if (ids && confirm('确定删除所选客户？')) send({ oper: cfg.remove, ids: ids }, function () { load(cfg.pager); });
    });
    load(cfg.pager);
}

// 翻页脚本：LoopTag 输出 new ehepages(name)，设置 PageCount、page、ArgName 后调用 PageNav(style) 或 PageNavs(style)，
// 链接只改当前地址中的翻页参数
function ehepages(name) {
    this.name = name;
    this.PageCount = 1;
    this.page = 1;
    this.ArgName = "page";
}
ehepages.prototype.url = function (n) {
    var args = location.search.replace(/^\?/, "").split("&"), kept = [];
    for (var i = 0; i < args.length; i++) {
        if (args[i] && args[i].split("=")[0] != this.ArgName) kept.push(args[i]);
    }
    kept.push(this.ArgName + "=" + n);
    return location.pathname + "?" + kept.join("&");
};
ehepages.prototype.link = function (n, text) {
    if (n == this.page || n < 1 || n > this.PageCount) return "<span>" + text + "</span>";
    return "<a href=\"" + this.url(n) + "\">" + text + "</a>";
};
// 首页 上一页 下一页 尾页
ehepages.prototype.PageNav = function (style) {
    var p = this.page || 1;
    document.write("<div class=\"pagenav\">" + this.link(1, "首页") + this.link(p - 1, "上一页") + this.link(p + 1, "下一页")
        + this.link(this.PageCount, "尾页") + "<span>" + p + "/" + this.PageCount + "</span></div>");
};
// 页码列表
ehepages.prototype.PageNavs = function (style) {
    var s = "";
    for (var i = 1; i <= this.PageCount; i++) s += this.link(i, i);
    document.write("<div class=\"pagenav\">" + s + "</div>");
};

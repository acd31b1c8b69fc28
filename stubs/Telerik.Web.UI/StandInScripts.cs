// Stands in for the client-side part of the Telerik UI for ASP.NET AJAX suite (Telerik.Web.UI, not
// served by any registry). The real suite ships large embedded scripts; here one small plain-DOM
// script, shared by the stand-in controls, gives the client objects the project's own scripts call:
// $find(id) for windows and trees (through Sys.Application when the page has MS Ajax, through the
// script's own $find otherwise), RadWindow's setUrl/setSize/set_behaviors/set_visibleStatusbar/
// set_modal/show/Show/close, Telerik.Web.UI.WindowBehaviors, RadTreeView's findNodeByValue and the
// node's startEdit/get_text, context menu event args (get_menuItem/get_node/set_cancel), the combo
// box's load-on-demand list and the tooltip manager's on-hover update.
using System;
using System.Web;
using System.Web.UI;

namespace Telerik.Web.UI
{
    /// <summary>
    /// Registers the stand-in controls' shared client script and their start-up scripts, on
    /// normal requests through the page's <see cref="ClientScriptManager"/> and on asynchronous
    /// postbacks through the <see cref="ScriptManager"/>, so that controls inside an updated
    /// panel start again on the client.
    /// </summary>
    internal static class StandInScripts
    {
        private const string LibraryKey = "Telerik.Web.UI.StandIn";

        /// <summary>
        /// Registers the shared client script once for the page of the control.
        /// </summary>
        internal static void RegisterLibrary(Control control)
        {
            if (control == null) throw new ArgumentNullException("control", "control can't be null");
            register(control, LibraryKey, Library, false);
        }

        /// <summary>
        /// Registers a script that runs once the page (or the updated panel) has been loaded.
        /// </summary>
        internal static void RegisterStartupScript(Control control, string key, string script)
        {
            if (control == null) throw new ArgumentNullException("control", "control can't be null");
            if (String.IsNullOrEmpty(key)) throw new ArgumentNullException("key", "key can't be empty");
            register(control, key, script, true);
        }

        /// <summary>
        /// Gets the value as a quoted JavaScript string literal; null gives an empty string.
        /// </summary>
        internal static string Quote(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value ?? String.Empty, true);
        }

        /// <summary>
        /// Gets the value as a JavaScript boolean literal.
        /// </summary>
        internal static string Bool(bool value)
        {
            return value ? "true" : "false";
        }

        private static void register(Control control, string key, string script, bool startup)
        {
            Page page = control.Page;
            if (page == null) return;
            ScriptManager scriptManager = ScriptManager.GetCurrent(page);
            if (scriptManager != null && scriptManager.IsInAsyncPostBack)
            {
                // Sent with the partial response only when the control sits in an updated panel.
                if (startup)
                    ScriptManager.RegisterStartupScript(control, typeof(StandInScripts), key, script, true);
                else
                    ScriptManager.RegisterClientScriptBlock(control, typeof(StandInScripts), key, script, true);
                return;
            }
            if (startup)
                page.ClientScript.RegisterStartupScript(typeof(StandInScripts), key, script, true);
            else
                page.ClientScript.RegisterClientScriptBlock(typeof(StandInScripts), key, script, true);
        }

        #region client script

        private const string Library = @"
(function () {
    if (window.TelerikStandIn) return;
    var T = window.Telerik = window.Telerik || {};
    T.Web = T.Web || {};
    T.Web.UI = T.Web.UI || {};
    T.Web.UI.WindowBehaviors = { None: 0, Resize: 1, Minimize: 2, Close: 4, Pin: 8, Maximize: 16, Move: 32, Reload: 64, Default: 127 };

    var S = window.TelerikStandIn = { components: {} };

    function hasSys() {
        return !!(window.Sys && Sys.Application && Sys.Application.addComponent && Sys.Component);
    }
    function on(el, name, fn) { el.addEventListener(name, fn, false); }
    function off(el, name, fn) { el.removeEventListener(name, fn, false); }
    function text(el, value) { el.textContent = value; }

    // A client object registered under its element id, found by $find(id).
    S.component = function (id, members) {
        var c = hasSys() ? Object.create(Sys.Component.prototype) : {};
        for (var k in members) if (members.hasOwnProperty(k)) c[k] = members[k];
        c.get_id = function () { return id; };
        c.dispose = function () { if (S.components[id] === c) delete S.components[id]; };
        S.components[id] = c;
        if (hasSys()) {
            var old = Sys.Application.findComponent(id);
            if (old) Sys.Application.removeComponent(old);
            Sys.Application.addComponent(c);
        }
        return c;
    };
    S.find = function (id) { return S.components[id] || null; };
    if (typeof window.$find !== 'function') window.$find = S.find;

    // Event arguments with the set_cancel/get_cancel pair and the given getters.
    S.args = function (members) {
        var cancel = false;
        var a = { set_cancel: function (v) { cancel = !!v; }, get_cancel: function () { return cancel; } };
        for (var k in members) if (members.hasOwnProperty(k)) a[k] = members[k];
        return a;
    };
    // Calls a handler given by function or by the name of a global function.
    S.raise = function (handler, sender, args) {
        if (!handler) return;
        var f = typeof handler === 'function' ? handler : window[handler];
        if (typeof f === 'function') f(sender, args);
    };

    // RadWindow: o = { url, title, modal, behaviors, statusbar, visible, onClientShow, onClientClose }
    S.initWindow = function (id, o) {
        var el = document.getElementById(id);
        if (!el) return null;
        var bar = el.querySelector('.rwTitlebar'), titleEl = el.querySelector('.rwTitle'),
            closeEl = el.querySelector('.rwCloseButton'), status = el.querySelector('.rwStatusbar'),
            frame = el.getElementsByTagName('iframe')[0], visible = false, w;

        function overlay(show) {
            var ov = document.getElementById(id + '_overlay');
            if (!ov && show) {
                ov = document.createElement('div');
                ov.id = id + '_overlay';
                ov.style.cssText = 'position:fixed;left:0;top:0;right:0;bottom:0;background:#000;opacity:0.4;z-index:2999';
                document.body.appendChild(ov);
            }
            if (ov) ov.style.display = show ? 'block' : 'none';
        }
        function center() {
            el.style.left = Math.max(0, (window.innerWidth - el.offsetWidth) / 2) + 'px';
            el.style.top = Math.max(0, (window.innerHeight - el.offsetHeight) / 2) + 'px';
        }
        function applyBehaviors() {
            var b = o.behaviors;
            if (closeEl) closeEl.style.display = (b & 4) ? '' : 'none';
            el.style.resize = (b & 1) ? 'both' : 'none';
            if (bar) bar.style.cursor = (b & 32) ? 'move' : 'default';
        }
        function navigate() {
            var url = o.url || 'about:blank';
            if (frame.getAttribute('src') !== url) frame.setAttribute('src', url);
        }

        w = S.component(id, {
            get_element: function () { return el; },
            get_contentFrame: function () { return frame; },
            get_navigateUrl: function () { return o.url; },
            isVisible: function () { return visible; },
            setUrl: function (url) { o.url = url || ''; navigate(); },
            setSize: function (width, height) {
                el.style.width = width + 'px';
                el.style.height = height + 'px';
                if (visible) center();
            },
            get_behaviors: function () { return o.behaviors; },
            set_behaviors: function (value) { o.behaviors = value; applyBehaviors(); },
            set_visibleStatusbar: function (value) {
                o.statusbar = !!value;
                if (status) status.style.display = o.statusbar ? '' : 'none';
            },
            get_modal: function () { return o.modal; },
            set_modal: function (value) { o.modal = !!value; if (visible) overlay(o.modal); },
            get_title: function () { return o.title; },
            set_title: function (value) { o.title = value || ''; text(titleEl, o.title); },
            show: function () {
                navigate();
                overlay(o.modal);
                el.style.display = 'flex';
                visible = true;
                center();
                S.raise(o.onClientShow, w, S.args({}));
            },
            close: function (argument) {
                el.style.display = 'none';
                overlay(false);
                visible = false;
                S.raise(o.onClientClose, w, S.args({ get_argument: function () { return argument; } }));
            }
        });
        w.Show = w.show;
        w.hide = w.close;

        // The page in the frame finds its window through window.frameElement.radWindow or window.radWindow.
        frame.radWindow = w;
        on(frame, 'load', function () {
            try {
                frame.contentWindow.radWindow = w;
                if (!o.title && frame.contentWindow.document.title) text(titleEl, frame.contentWindow.document.title);
            } catch (e) { }
        });
        if (closeEl) on(closeEl, 'click', function (e) { e.preventDefault(); w.close(); });
        if (bar) on(bar, 'mousedown', function (e) {
            if (!(o.behaviors & 32) || e.target === closeEl) return;
            var sx = e.clientX, sy = e.clientY, left = el.offsetLeft, top = el.offsetTop;
            // the frame would swallow the mouse while the window moves over it
            frame.style.pointerEvents = 'none';
            function move(ev) {
                el.style.left = (left + ev.clientX - sx) + 'px';
                el.style.top = (top + ev.clientY - sy) + 'px';
            }
            function up() {
                off(document, 'mousemove', move);
                off(document, 'mouseup', up);
                frame.style.pointerEvents = '';
            }
            on(document, 'mousemove', move);
            on(document, 'mouseup', up);
            e.preventDefault();
        });
        applyBehaviors();
        w.set_visibleStatusbar(o.statusbar);
        if (o.visible) w.show();
        return w;
    };

    // RadTreeView: o = { uniqueId, dragDrop, edit, multi, menus: [[{ text, value, postBack }]], onMenuItemClicking }
    S.initTree = function (id, o) {
        var el = document.getElementById(id), state = document.getElementById(id + '_ClientState');
        if (!el) return null;
        var tree;

        function post(arg) { __doPostBack(o.uniqueId, arg); }
        function labelOf(li) { return li.children[0].querySelector('.rtIn'); }
        function liOf(n) {
            while (n && n !== el) {
                if (n.tagName === 'LI' && n.hasAttribute('data-path')) return n;
                n = n.parentNode;
            }
            return null;
        }
        function allLis() { return el.querySelectorAll('li[data-path]'); }
        function writeState() {
            var sel = [], exp = [], lis = allLis();
            for (var i = 0; i < lis.length; i++) {
                if (lis[i].getAttribute('data-selected') === '1') sel.push(lis[i].getAttribute('data-path'));
                if (lis[i].getAttribute('data-expanded') === '1') exp.push(lis[i].getAttribute('data-path'));
            }
            state.value = sel.join(',') + '|' + exp.join(',');
        }
        function setSelected(li, value) {
            li.setAttribute('data-selected', value ? '1' : '0');
            labelOf(li).style.background = value ? '#cde' : '';
        }
        function select(li, add) {
            var lis = allLis();
            if (!add) for (var i = 0; i < lis.length; i++) setSelected(lis[i], false);
            setSelected(li, !(add && li.getAttribute('data-selected') === '1'));
            writeState();
        }
        function node(li) {
            return {
                get_element: function () { return li; },
                get_text: function () { return labelOf(li).textContent; },
                get_value: function () { return li.getAttribute('data-value'); },
                get_selected: function () { return li.getAttribute('data-selected') === '1'; },
                startEdit: function () { startEdit(li); }
            };
        }
        function startEdit(li) {
            var label = labelOf(li), input = document.createElement('input'), done = false;
            input.type = 'text';
            input.value = label.textContent;
            label.style.display = 'none';
            label.parentNode.insertBefore(input, label.nextSibling);
            function finish(commit) {
                if (done) return;
                done = true;
                input.parentNode.removeChild(input);
                label.style.display = '';
                if (commit && input.value !== label.textContent) post('edit|' + li.getAttribute('data-path') + '|' + input.value);
            }
            on(input, 'keydown', function (e) {
                if (e.keyCode === 13) { e.preventDefault(); finish(true); }
                else if (e.keyCode === 27) { e.preventDefault(); finish(false); }
            });
            on(input, 'blur', function () { finish(false); });
            input.focus();
            input.select();
        }

        var menus = [], menuEls = el.querySelectorAll('ul.rtContextMenu');
        function hideMenus() { for (var i = 0; i < menuEls.length; i++) menuEls[i].style.display = 'none'; }
        for (var m = 0; m < menuEls.length; m++) (function (menuEl, menuIndex) {
            var menu = { get_element: function () { return menuEl; }, hide: function () { menuEl.style.display = 'none'; } };
            menus.push(menu);
            var itemEls = menuEl.querySelectorAll('li[data-item]');
            for (var i = 0; i < itemEls.length; i++) (function (itemEl, itemIndex) {
                var def = o.menus[menuIndex][itemIndex];
                var item = {
                    get_text: function () { return def.text; },
                    get_value: function () { return def.value; },
                    get_index: function () { return itemIndex; },
                    get_menu: function () { return menu; }
                };
                on(itemEl, 'click', function (e) {
                    e.preventDefault();
                    var li = menu.targetLi, args = S.args({
                        get_menuItem: function () { return item; },
                        get_node: function () { return node(li); },
                        get_domEvent: function () { return e; }
                    });
                    S.raise(o.onMenuItemClicking, tree, args);
                    menu.hide();
                    if (!args.get_cancel() && def.postBack) post('menu|' + li.getAttribute('data-path') + '|' + menuIndex + '|' + itemIndex);
                });
            })(itemEls[i], i);
        })(menuEls[m], m);
        on(document, 'click', hideMenus);

        on(el, 'click', function (e) {
            var t = e.target, li = liOf(t);
            if (!li) return;
            if (t.className === 'rtToggle') {
                var sub = li.querySelector('ul'), open = li.getAttribute('data-expanded') !== '1';
                if (sub) sub.style.display = open ? '' : 'none';
                li.setAttribute('data-expanded', open ? '1' : '0');
                text(t, open ? '\u2212' : '+');
                writeState();
                return;
            }
            if (t === labelOf(li)) select(li, o.multi && (e.ctrlKey || e.metaKey));
        });
        on(el, 'dblclick', function (e) {
            var li = liOf(e.target);
            if (o.edit && li && e.target === labelOf(li)) startEdit(li);
        });
        on(el, 'contextmenu', function (e) {
            var li = liOf(e.target);
            if (!li || !menus.length) return;
            e.preventDefault();
            hideMenus();
            select(li, false);
            var menu = menus[0], menuEl = menu.get_element();
            menu.targetLi = li;
            menuEl.style.left = e.clientX + 'px';
            menuEl.style.top = e.clientY + 'px';
            menuEl.style.display = 'block';
        });
        if (o.dragDrop) {
            var dragged = null;
            on(el, 'dragstart', function (e) {
                var li = liOf(e.target);
                if (!li) return;
                dragged = li;
                if (li.getAttribute('data-selected') !== '1') select(li, false);
                e.dataTransfer.effectAllowed = 'move';
                e.dataTransfer.setData('text', li.getAttribute('data-path'));
            });
            on(el, 'dragover', function (e) {
                if (dragged && liOf(e.target)) e.preventDefault();
            });
            on(el, 'drop', function (e) {
                var li = liOf(e.target);
                if (!dragged || !li || li === dragged) return;
                e.preventDefault();
                var r = labelOf(li).getBoundingClientRect(), y = e.clientY - r.top;
                var position = y < r.height / 4 ? 'Above' : (y > r.height * 3 / 4 ? 'Below' : 'Over');
                post('drop|' + dragged.getAttribute('data-path') + '|' + li.getAttribute('data-path') + '|' + position);
            });
            on(el, 'dragend', function () { dragged = null; });
        }

        tree = S.component(id, {
            get_element: function () { return el; },
            findNodeByValue: function (value) {
                var lis = allLis();
                for (var i = 0; i < lis.length; i++) if (lis[i].getAttribute('data-value') === String(value)) return node(lis[i]);
                return null;
            },
            findNodeByText: function (value) {
                var lis = allLis();
                for (var i = 0; i < lis.length; i++) if (labelOf(lis[i]).textContent === String(value)) return node(lis[i]);
                return null;
            },
            get_selectedNodes: function () {
                var result = [], lis = allLis();
                for (var i = 0; i < lis.length; i++) if (lis[i].getAttribute('data-selected') === '1') result.push(node(lis[i]));
                return result;
            }
        });
        return tree;
    };

    // RadComboBox: o = { loadOnDemand, request: function (text, id) }
    S.initCombo = function (id, o) {
        var input = document.getElementById(id + '_Input'), hidden = document.getElementById(id + '_value'),
            list = document.getElementById(id + '_List'), timer = null, last = null;
        if (!input) return null;
        function sync() {
            var options = list.getElementsByTagName('option');
            for (var i = 0; i < options.length; i++) {
                if (options[i].value === input.value) { hidden.value = options[i].getAttribute('data-value'); return; }
            }
            hidden.value = '';
        }
        on(input, 'input', function () {
            sync();
            if (!o.loadOnDemand) return;
            clearTimeout(timer);
            timer = setTimeout(function () {
                if (input.value === last) return;
                last = input.value;
                o.request(input.value, id);
            }, 300);
        });
        on(input, 'change', sync);
        return S.component(id, {
            get_element: function () { return document.getElementById(id); },
            get_text: function () { return input.value; },
            get_value: function () { return hidden.value; }
        });
    };
    S.comboItemsReceived = function (result, id) {
        var list = document.getElementById(id + '_List'), items = JSON.parse(result);
        if (!list) return;
        while (list.firstChild) list.removeChild(list.firstChild);
        for (var i = 0; i < items.length; i++) {
            var option = document.createElement('option');
            option.value = items[i][0];
            option.setAttribute('data-value', items[i][1]);
            list.appendChild(option);
        }
    };
    S.comboItemsFailed = function (message) {
        if (window.console) console.log('RadComboBox items request failed: ' + message);
    };

    // RadToolTipManager: o = { uniqueId, targets: [[clientId, value]], show: clientId of the target whose tooltip was just loaded }
    S.initToolTipManager = function (id, o) {
        var el = document.getElementById(id), hidden = document.getElementById(id + '_value'), showTimer = null, hideTimer = null;
        if (!el) return null;
        function place(target) {
            var r = target.getBoundingClientRect();
            el.style.left = Math.min(r.right + 8, Math.max(0, window.innerWidth - el.offsetWidth)) + 'px';
            el.style.top = Math.max(0, Math.min(r.top, window.innerHeight - el.offsetHeight)) + 'px';
        }
        function show(target, value) {
            if (el.getAttribute('data-loaded') === value) {
                el.style.display = 'block';
                place(target);
                return;
            }
            hidden.value = value;
            __doPostBack(o.uniqueId, value);
        }
        function hideSoon() {
            clearTimeout(showTimer);
            clearTimeout(hideTimer);
            hideTimer = setTimeout(function () { el.style.display = 'none'; }, 300);
        }
        function wire(target, value) {
            on(target, 'mouseenter', function () {
                clearTimeout(hideTimer);
                clearTimeout(showTimer);
                showTimer = setTimeout(function () { show(target, value); }, 400);
            });
            on(target, 'mouseleave', hideSoon);
        }
        for (var i = 0; i < o.targets.length; i++) {
            var target = document.getElementById(o.targets[i][0]);
            if (target) wire(target, o.targets[i][1]);
        }
        on(el, 'mouseenter', function () { clearTimeout(hideTimer); });
        on(el, 'mouseleave', hideSoon);
        if (o.show) {
            var shown = document.getElementById(o.show);
            if (shown) { el.style.display = 'block'; place(shown); }
        }
        return S.component(id, {
            get_element: function () { return el; },
            hide: function () { el.style.display = 'none'; }
        });
    };

    // RadUpload: o = { name, max, accept, clear, remove }
    S.initUpload = function (id, o) {
        var el = document.getElementById(id);
        if (!el) return null;
        var list = el.querySelector('.ruInputs'), add = el.querySelector('.ruAdd');
        function rows() { return list.getElementsByTagName('li'); }
        function button(cls, label, fn) {
            var b = document.createElement('input');
            b.type = 'button';
            b.className = cls;
            b.value = label;
            on(b, 'click', fn);
            return b;
        }
        function wire(li) {
            var input = li.querySelector('input[type=file]');
            var clear = li.querySelector('.ruClear'), remove = li.querySelector('.ruRemove');
            if (clear) on(clear, 'click', function () { input.value = ''; });
            if (remove) on(remove, 'click', function () { li.parentNode.removeChild(li); });
        }
        function next() {
            var n = 0, inputs = list.querySelectorAll('input[type=file]');
            for (var i = 0; i < inputs.length; i++) {
                var k = parseInt(inputs[i].name.substring(o.name.length), 10);
                if (k >= n) n = k + 1;
            }
            return n;
        }
        for (var i = 0; i < rows().length; i++) wire(rows()[i]);
        if (add) on(add, 'click', function () {
            if (o.max > 0 && rows().length >= o.max) return;
            var n = next(), li = document.createElement('li'), input = document.createElement('input');
            input.type = 'file';
            input.name = o.name + n;
            input.id = id + 'file' + n;
            if (o.accept) input.accept = o.accept;
            li.appendChild(input);
            if (o.clear) li.appendChild(button('ruClear', o.clear, function () { input.value = ''; }));
            if (o.remove) li.appendChild(button('ruRemove', o.remove, function () { li.parentNode.removeChild(li); }));
            list.appendChild(li);
        });
        return S.component(id, { get_element: function () { return el; } });
    };
})();
";

        #endregion
    }
}

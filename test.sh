#!/usr/bin/env bash
# Starts the page as start.sh does, drives it over HTTP as a browser would, and stops it.
cd "$(dirname "$0")"
. ./start.sh
set +e
PASS=0 FAIL=0
check() { if "${@:2}"; then PASS=$((PASS + 1)); else FAIL=$((FAIL + 1)); echo "FAIL: $1"; fi; }
has() { local s; for s in "$@"; do [[ $P == *"$s"* ]] || return 1; done; }
open() { P=$(curl -s -m 120 "$URL?$1" | tr -d '\t\r\n'); }
exported() {
    local f args=()
    open "StaffID=1&StaffRoleID=1&LangID=2"
    for f in __VIEWSTATE __EVENTVALIDATION; do args+=(--data-urlencode "$f=$(grep -oP "id=\"$f\" value=\"\K[^\"]*" <<<"$P")"); done
    P=$(curl -s -m 120 -D "$RUN/headers" "${args[@]}" -d "ddlInv=$1&BtnExportExcel1=Excel" "$URL?StaffID=1&StaffRoleID=1&LangID=2" | tr -d '\r')
    [ "$P" = $'\xef\xbb\xbf'"No.,Code,Material,On hand,Counted,Difference,Unit"$'\n'"$2" ] && grep -q "filename\*=UTF-8''Daily%20Stock%20Count.csv" "$RUN/headers"
}
DAY=$(date -d yesterday +%F) YEAR=$(date +%Y) LAST=$(date -d "$(date +%Y-%m-01) +1 month -1 day" +%-d)
S='<option selected="selected" value'

open 'StaffID=7&StaffRoleID=1&LangID=2'
check "English labels, staff values in require_var" has '"lbl_1_1">Daily Stock Count<' '"lbl_4_7">Unit<' 'require_var = {"staffId":"7","staffRole":"1","langId":"2","dbShopId":2,"docStatus":0}'
check "the role's inventories in both lists, DBShopID's selected" eval '[ $(grep -o "<option value=\"1\">Main Kitchen</option>$S=\"2\">Central Store</option><option value=\"3\">Bar</option></select>" <<<"$P" | wc -l) = 2 ]'
check "date lists from the 1st to the month's last day, this month and year" has "id=\"ddlDateFrom\">$S=\"1\">1<" "$S=\"$LAST\">$LAST<" "$S=\"$(date +%-m)\">$(date +%B)<" "$S=\"$YEAR\">$YEAR</option></select>"
check "operation date in en-US" has "value=\"$(date -d "$DAY" '+%B %-d, %Y')\""
[ "$(date -d tomorrow +%d)" = 01 ] && NOTICE='<span class="ui-state-error" style="font-size:1.2em; padding:1%;">Last day of the month: count the monthly stock now.</span>'
check "month-end notice on the month's last day only" has "<span id=\"lblMonthCount\">$NOTICE</span>"
open 'StaffID=1&StaffRoleID=1&LangID=1'
check "Thai labels in UTF-8 and th-TH formats" has '<meta charset="utf-8"/>' '"lbl_1_1">นับสต็อกประจำวัน<' '"lbl_4_4">คงเหลือ<' "value=\"$(date -d "$DAY" +%-d/%-m)/$((YEAR + 543))\"" "\"$YEAR\">$((YEAR + 543))<"
open 'StaffID=1&StaffRoleID=2&LangID=2'
check "a role with no inventories gets the default one" has "id=\"ddlInv\">$S=\"2\">Central Store</option></select>"
open 'LangID=2'
check "without StaffID it closes itself" eval '[[ $P == "<script type=\"text/javascript\">window.close();</script><!DOCTYPE"* && $P != *require_var* && $P != *"<option"* ]]'
rm -rf "$WEB/LogFiles"
open 'StaffID=1&StaffRoleID=1&LangID=3'
check "an error while opening is logged, the page still opens" eval 'has "$S=\"2\">Central Store" && grep -q "StockCountDaily PageLoad: System.IndexOutOfRangeException" "$WEB/LogFiles/Error.log"'

check "export of today's count document" exported 1 '1,M001,ข้าวหอมมะลิ,9.50,9.00,-0.50,kg
2,M002,"Fish sauce, bottle",10.00,0.00,0.00,Bottle
3,M003,Egg,2.50,3.00,0.50,Tray'
check "export of the stock on hand without a count document" exported 2 '1,M001,ข้าวหอมมะลิ,"1,250.00",0,0,kg
2,M002,"Fish sauce, bottle",0.00,0,0,Bottle
3,M003,Egg,2.00,0,0,Tray'
check "an approved count keeps its on-hand amounts" exported 3 '1,M002,"Fish sauce, bottle",7.00,6.00,-1.00,Bottle'

echo "$PASS passed, $FAIL failed"
[ "$FAIL" = 0 ]
